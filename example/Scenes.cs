// The scenes that Unity's editor would hold, built in code: the objects, names, children, components
// and inspector values that the game's scripts look up.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code, run by Engine every time that scene loads: a menu with
/// level buttons and a hidden garage, a loading scene, and one level layout used for every name in
/// LevelData.LEVELS. The builders wire component references directly. They also fix the names,
/// parents and child order that the game's scripts and Program later look up through
/// GameObject.Find, FindChild, GetChild and transform.parent. Renaming or reparenting an object
/// therefore breaks those lookups. Templates for cloning sit under an inactive root.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("Menu", Menu);
        Engine.RegisterScene("Loading", Loading);
        // Every level name maps to the same Level builder, so Level 01 and Level 02 are built with
        // identical objects.
        foreach (string level in LevelData.LEVELS)
        {
            Engine.RegisterScene(level, Level);
        }
    }

    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        // A null parent leaves the object as a scene root, which Engine.LoadScene destroys on the
        // next load and Frame walks for behaviours.
        if (parent != null)
        {
            go.transform.SetParent(parent);
        }
        return go;
    }

    /// <summary>
    /// An inactive root keeps the prefabs out of Find and the frame loop.
    /// </summary>
    static Transform Prefabs()
    {
        // Each call makes a new root, so Menu and Level each get their own, and Level shares one
        // root between its row and cargo templates.
        GameObject root = new GameObject("Prefabs");
        root.SetActive(false);
        return root.transform;
    }

    static void Menu()
    {
        GameObject button = Make("LevelButton", Prefabs(), typeof(RectTransform), typeof(Button), typeof(LevelSelectButton));
        Make("Text", button.transform, typeof(RectTransform), typeof(Text));

        Transform canvas = Make("Canvas", null, typeof(RectTransform)).transform;
        LevelSelect select = Make("LevelSelect", canvas, typeof(RectTransform), typeof(LevelSelect)).GetComponent<LevelSelect>();
        // Title is created before any level button exists, so it stays child 0 of LevelSelect;
        // Program lists the children from index 1 to skip it.
        Make("Title", select.transform, typeof(RectTransform), typeof(Text));
        select.buttonPrefab = button.transform;
        select.levelsCount = LevelData.LEVELS.Length;
        select.mustInRect = new Rect(-300f, -100f, 600f, 200f);

        GameObject garage = Make("Garage", canvas, typeof(RectTransform), typeof(GarageMenu));
        // The garage starts inactive, so GameObject.Find cannot reach it; Program first activates
        // it through Canvas.FindChild("Garage").
        garage.SetActive(false);
        foreach (UpgradeType type in Enum.GetValues(typeof(UpgradeType)))
        {
            // The child is named after its enum value without the first character, so
            // UpgradeType.kEngine gives "Engine", the name Program finds.
            GarageButton upgrade = Make(type.ToString().Substring(1), garage.transform, typeof(RectTransform), typeof(GarageButton)).GetComponent<GarageButton>();
            upgrade.type = type;
            upgrade.cost = Make("Cost", upgrade.transform, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
            upgrade.cost.text = "Upgrade";
            upgrade.upgrade_progress = (RectTransform)Make("Progress", upgrade.transform, typeof(RectTransform)).transform;
            Button click = Make("Button", upgrade.transform, typeof(RectTransform), typeof(Button)).GetComponent<Button>();
            // The foreach variable is fresh on each iteration in C#, so each listener passes its
            // own GarageButton to OnUpgrade.
            click.onClick.AddListener(() => garage.GetComponent<GarageMenu>().OnUpgrade(upgrade));
        }
    }

    static void Loading()
    {
        new GameObject("Loading", typeof(Loading)).GetComponent<Loading>().delay = 1f;
    }

    static void Level()
    {
        Transform prefabs = Prefabs();
        new GameObject("Main Camera", typeof(Camera));

        e2dTerrain terrain = new GameObject("Terrain", typeof(e2dTerrain)).GetComponent<e2dTerrain>();
        // The curve runs from x -20 to 200 with heights between 1 and 3, below the car's start
        // height of 4 at x 0.
        terrain.TerrainCurve.AddRange(new Vector2[] { new Vector2(-20f, 2f), new Vector2(60f, 3f), new Vector2(140f, 1f), new Vector2(200f, 2f) });
        terrain.TerrainColliderTag = "Ground";
        new e2dTerrainColliderMesh(terrain).RebuildMesh();

        // The car has two WheelJoint2D components; below, joints[0] gets the rear tyre's body and
        // joints[1] the front's, and Program's Drive spins whichever body each joint names.
        GameObject car = new GameObject("Car", typeof(SpriteRenderer), typeof(PolygonCollider2D), typeof(Rigidbody2D), typeof(WheelJoint2D), typeof(WheelJoint2D),
            typeof(CarBehavior), typeof(AudioBehavior), typeof(CameraBehavior), typeof(PlayerBehavior));
        car.tag = "Player";
        car.transform.position = new Vector3(0f, 4f, 1f);
        BrakeDisc rearDisc = Make("Disc_rear", car.transform, typeof(SpriteRenderer), typeof(BrakeDisc)).GetComponent<BrakeDisc>();
        BrakeDisc frontDisc = Make("Disc_front", car.transform, typeof(SpriteRenderer), typeof(BrakeDisc)).GetComponent<BrakeDisc>();
        // Tyres must be direct children of the car, because WhealBehavior reports contacts to the
        // CarBehavior on transform.parent.
        rearDisc.wheal = Tyre(car, "Tyre_rear", Wheal.kRear, -2.3f);
        frontDisc.wheal = Tyre(car, "Tyre_front", Wheal.kFront, 2.4f);
        // Program reads the smoke rate from the car's first ParticleEmitter child, which is this
        // one.
        Make("EnhaustSmoke_0", car.transform, typeof(ParticleEmitter));
        WheelJoint2D[] joints = car.GetComponents<WheelJoint2D>();
        joints[0].connectedBody = rearDisc.wheal.GetComponent<Rigidbody2D>();
        joints[1].connectedBody = frontDisc.wheal.GetComponent<Rigidbody2D>();
        AudioBehavior audio = car.GetComponent<AudioBehavior>();
        audio.music = new AudioClip();
        audio.minimumSmokeEmit = 2f;
        audio.maximumSmokeEmit = 30f;
        CameraBehavior follow = car.GetComponent<CameraBehavior>();
        follow.start_x_offset = 6f;
        follow.xOffset = 4f;
        follow.yOffset = 1f;
        follow.sizeStep = 0.05f;
        follow.sizeOffset = 6f;
        follow.maxSize = 12f;

        GameObject trailer = new GameObject("Trailer_test");
        // Garbage must stay a sibling of Base under one parent, because CargoGenerator.SetCargo
        // reaches the Trailer through transform.parent.FindChild("Base").FindChild("Trigger").
        GameObject hitch = Make("Base", trailer.transform, typeof(HingeJoint2D));
        hitch.GetComponent<HingeJoint2D>().connectedBody = car.GetComponent<Rigidbody2D>();
        Make("Trigger", hitch.transform, typeof(Trailer));
        // SetCargo indexes this array by the contract's type, so type 0 loads Bag pieces and type
        // 1 loads Box pieces; a type of 2 or more falls outside the array.
        Make("Garbage", trailer.transform, typeof(CargoGenerator)).GetComponent<CargoGenerator>().cargoPrefabs = new Transform[] { Piece("Bag", prefabs), Piece("Box", prefabs) };

        Transform canvas = new GameObject("Canvas", typeof(RectTransform)).transform;
        GameObject top = Make("TopPanel", canvas, typeof(RectTransform), typeof(TopPanel));
        // BestTime is TopPanel's only Text child, so SetBestTimeText, which writes to the Text
        // that GetComponentInChildren finds, fills this one.
        Make("BestTime", top.transform, typeof(RectTransform), typeof(Text));
        GameLevel level = new GameObject("GameLevel", typeof(GameLevel)).GetComponent<GameLevel>();
        // These times use the timer format of PlayerBehavior, minutes:seconds:hundredths, so
        // "00:20:00" is 20 seconds.
        level.goldTime = "00:20:00";
        level.silverTime = "00:30:00";
        level.bronzeTime = "00:45:00";

        ContractList list = Make("ContractList", canvas, typeof(RectTransform), typeof(ContractList)).GetComponent<ContractList>();
        list.contract_holder_prefab = Row("ContractRow", prefabs).transform;
        list.listPanel = Make("List", list.transform, typeof(RectTransform)).transform;
        list.offsetY = 110f;
        list.startOffsetY = 60f;
        GameObject tutorial = Make("Tutorial", canvas, typeof(RectTransform), typeof(Tutorial));
        // Because GameObject.Find skips inactive objects, Program reports the tutorial as shown
        // only after something activates it.
        tutorial.SetActive(false);
        list.tutorial = tutorial.transform;

        GameObject end = Make("LevelEnd", canvas, typeof(RectTransform), typeof(LevelEnd));
        end.GetComponent<LevelEnd>().top_panel = top.GetComponent<TopPanel>();
        // This row, not one from the list, is the result row Program reads through
        // LevelEnd.contract after the finish.
        end.GetComponent<LevelEnd>().contract = Row("Contract", end.transform).GetComponent<ContractHolder>();
        Make("NextLevelBtn", end.transform, typeof(RectTransform), typeof(Button));
        // LevelEnd stays hidden until the Finish trigger reaches PlayerBehavior.BeginTriger, which
        // calls SetActive(true) on the reference assigned on the next line.
        end.SetActive(false);
        car.GetComponent<PlayerBehavior>().levelEnd = end;

        new GameObject("GameControlls", typeof(GameControlls));
        Triger("Start", TrigerType.kStart);
        // BeginTriger adds secretCosts to the coins once per trigger, so this secret pays 50 coins
        // the first time only.
        Triger("Secret", TrigerType.kSecret).secretCosts = 50;
        Triger("Finish", TrigerType.kFinish);
    }

    static Transform Tyre(GameObject car, string name, Wheal wheal, float x)
    {
        GameObject tyre = Make(name, car.transform, typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(Rigidbody2D), typeof(WhealBehavior));
        tyre.transform.position = new Vector3(x, 3f, 3f);
        tyre.GetComponent<WhealBehavior>().wheal = wheal;
        return tyre.transform;
    }

    static Transform Piece(string name, Transform prefabs)
    {
        GameObject piece = Make(name, prefabs, typeof(CircleCollider2D), typeof(Rigidbody2D));
        // Trailer counts only colliders tagged "Garbage", on entry and on exit, so an untagged
        // piece never changes cr_garbage_count.
        piece.tag = "Garbage";
        return piece.transform;
    }

    static GameObject Row(string name, Transform parent)
    {
        GameObject row = Make(name, parent, typeof(RectTransform), typeof(Image), typeof(ContractHolder));
        ContractHolder holder = row.GetComponent<ContractHolder>();
        holder.money_label = Make("Money", row.transform, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        holder.cargo_label = Make("Cargo", row.transform, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        holder.time_label = Make("Time", row.transform, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        foreach (string state in new string[] { "failed", "inProgress", "completed" })
        {
            Make(state, row.transform, typeof(RectTransform));
        }
        Make("Accept_btn", row.transform, typeof(RectTransform), typeof(Button));
        Make("Restart_btn", row.transform, typeof(RectTransform), typeof(Button));
        return row;
    }

    static LevelTriger Triger(string name, TrigerType type)
    {
        GameObject triger = new GameObject(name, typeof(PolygonCollider2D), typeof(LevelTriger));
        triger.GetComponent<LevelTriger>().trigerType = type;
        return triger.GetComponent<LevelTriger>();
    }
}
