// The start: plays Unity's part and no more. It registers the scenes, runs their frames and plays
// one session, printing what happened at each step.
// Arguments: 1 = which contract to accept (default 1), 2 = how many cargo pieces fall out (default 0).
using System;
using UnityEngine;
using UnityEngine.UI;

int contractNo = args.Length > 0 ? int.Parse(args[0]) : 1;
int lost = args.Length > 1 ? int.Parse(args[1]) : 0;
Scenes.Register();

// 1. Menu: the level buttons, then a click on Level 01 loads it through the loading scene.
Engine.LoadScene("Menu");
Engine.Frame();
Transform select = GameObject.Find("LevelSelect").transform;
for (int i = 1; i < select.childCount; i++)
{
    Say("menu", select.GetChild(i).gameObject.name + " at " + ((RectTransform)select.GetChild(i)).anchoredPosition);
}
GameObject.Find("Level 01").GetComponent<LevelSelectButton>().OnClick();
Say("menu", "loaded " + RunUntil("Level 01"));

// 2. Level: the contract list; accept a contract and its cargo lands in the trailer.
Engine.Frame();
ContractHolder[] rows = GameObject.Find("List").GetComponentsInChildren<ContractHolder>();
SayRows(rows);
rows[contractNo - 1].OnAcceptPressed();
Trailer trailer = GameObject.Find("Trigger").GetComponent<Trailer>();
Transform cargo = GameObject.Find("Garbage").transform;
for (int i = 0; i < cargo.childCount; i++)
{
    trailer.SendMessage("OnTriggerEnter2D", cargo.GetChild(i).GetComponent<Collider2D>());
}
Say("level", "accepted contract " + rows[contractNo - 1].id + ", cargo loaded " + trailer.st_garbage_count + ", in trailer " + trailer.cr_garbage_count
    + ", tutorial " + (GameObject.Find("Tutorial") ? "shown" : "hidden"));

// 3. Drive: the tyres touch the ground, a touch on the right half drives, the start trigger is left,
// then a touch on the left half brakes.
CarBehavior car = GameObject.Find("Car").GetComponent<CarBehavior>();
foreach (WhealBehavior wheal in car.GetComponentsInChildren<WhealBehavior>())
{
    wheal.SendMessage("OnCollisionEnter2D", new Collision2D());
}
Input.touches = new Touch[] { new Touch { position = new Vector2(Screen.width * 0.75f, 100f) } };
Drive(car, 50);
GameObject.Find("Start").GetComponent<LevelTriger>().SendMessage("OnTriggerExit2D", car.collider2D);
Drive(car, 600);
Input.touches = new Touch[] { new Touch { position = new Vector2(Screen.width * 0.25f, 100f) } };
Drive(car, 60);
Input.touches = new Touch[0];

// 4. Pieces fall out, then the finish.
for (int i = 0; i < lost; i++)
{
    trailer.SendMessage("OnTriggerExit2D", cargo.GetChild(i).GetComponent<Collider2D>());
}
GameObject.Find("Finish").GetComponent<LevelTriger>().SendMessage("OnTriggerEnter2D", car.collider2D);
PlayerBehavior player = car.GetComponent<PlayerBehavior>();
ContractHolder result = GameObject.Find("LevelEnd").GetComponent<LevelEnd>().contract;
Say("finish", "time " + player.timer + ", in trailer " + trailer.cr_garbage_count + " of " + trailer.st_garbage_count);
SayRows(new ContractHolder[] { result });
Say("finish", "coins " + Player.Instance.Coins + ", best time " + GameObject.Find("GameLevel").GetComponent<GameLevel>().bestTime);

// 5. A completed contract opens the next level.
if (result._state == ContractState._cCompleted)
{
    GameObject.Find("NextLevelBtn").GetComponent<Button>().onClick.Invoke();
    Say("next", "loaded " + RunUntil("Level 02"));
    Engine.Frame();
    SayRows(GameObject.Find("List").GetComponentsInChildren<ContractHolder>());
}

// 6. The garage: each upgrade, and the engine upgrade bought when the coins allow it.
Application.LoadLevel("Menu");
Engine.Frame();
GameObject.Find("Canvas").transform.FindChild("Garage").gameObject.SetActive(true);
GarageButton engine = GameObject.Find("Engine").GetComponent<GarageButton>();
Button engineButton = engine.transform.FindChild("Button").GetComponent<Button>();
foreach (GarageButton upgrade in GameObject.Find("Garage").GetComponentsInChildren<GarageButton>())
{
    Button button = upgrade.transform.FindChild("Button").GetComponent<Button>();
    Say("garage", upgrade.gameObject.name + ": " + upgrade.cost.text + (button.interactable ? "" : " (off)"));
}
if (engineButton.interactable)
{
    engineButton.onClick.Invoke();
}
Say("garage", "engine level " + Player.Instance.carSettings.GetUpgradeLevel(UpgradeType.kEngine) + ", coins " + Player.Instance.Coins + ", next: " + engine.cost.text);
PlayerPrefs.Save();

static void Say(string step, string line)
{
    Console.WriteLine("[" + step + "] " + line);
}

static void SayRows(ContractHolder[] rows)
{
    foreach (ContractHolder row in rows)
    {
        Say("contract", row.id + ": money " + row.money_label.text + ", cargo " + row.cargo_label.text + ", time " + row.time_label.text + ", " + row._state);
    }
}

static string RunUntil(string scene)
{
    int frames = 0;
    while (Application.loadedLevelName != scene && frames < 1000)
    {
        Engine.Frame();
        frames++;
    }
    return Application.loadedLevelName + " after " + frames + " frames";
}

// The host's physics, in place of Unity's: each driven tyre turns at its motor's speed, a free one
// slows down, and the car moves by its speed.
static void Drive(CarBehavior car, int frames)
{
    for (int i = 0; i < frames; i++)
    {
        Engine.Frame();
        foreach (WheelJoint2D joint in car.GetComponents<WheelJoint2D>())
        {
            joint.connectedBody.angularVelocity = joint.motor.maxMotorTorque > 0f ? joint.motor.motorSpeed : joint.connectedBody.angularVelocity * 0.95f;
        }
        Vector3 position = car.transform.position;
        position.x += car.carSpeed * Time.deltaTime;
        car.transform.position = position;
    }
    Say("drive", "x " + car.transform.position.x.ToString("F0") + ", gear " + car.CurGear + ", revs " + car.motorOPHM.ToString("F0") + ", motor speed " + car.motorSpeed.ToString("F0")
        + ", pitch " + car.GetComponent<AudioSource>().pitch.ToString("F2") + ", smoke " + car.GetComponentInChildren<ParticleEmitter>().maxEmission.ToString("F1")
        + ", camera size " + Camera.main.orthographicSize.ToString("F2") + ", timer " + car.GetComponent<PlayerBehavior>().timer);
}
