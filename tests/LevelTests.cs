/*
 * xUnit tests for the level flow under the stub engine: the menu's level select, a level's
 * contract list, finishing a run, best times with medals, and rebuilding the terrain collider. The
 * helper Run plays one contract by sending trigger messages straight to the trailer, start, secret
 * and finish objects, with frames between them, and returns the contract shown at the level's end.
 * Static state such as coins, PlayerPrefs and loaded scenes carries over from one step to the next
 * within a test.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    [Fact]
    public void LevelSelectNamesAndPlacesTheButtons_AndAClickLoadsTheLevelAfterTheLoadingDelay()
    {
        Play.Fresh("baracuda.xml");
        // One saved entry under "201" makes the menu count 1 completed contract.
        PlayerPrefs.SetString("201", "12");
        Play.Scene("Menu");
        Assert.Equal(1, Player.Instance.contractsCompleted);
        Transform select = GameObject.Find("LevelSelect").transform;
        // The third child of LevelSelect, at index 2, is placed at (-180, 100).
        Assert.Equal(new Vector2(-180f, 100f), ((RectTransform)select.GetChild(2)).anchoredPosition);

        GameObject ten = new GameObject("Ten", typeof(RectTransform));
        // The select object is built inactive so its prefab, count and rect are set before
        // SetActive(true) runs OnEnable.
        ten.SetActive(false);
        new GameObject("Title").transform.SetParent(ten.transform);
        LevelSelect many = ten.AddComponent<LevelSelect>();
        many.buttonPrefab = select.GetComponent<LevelSelect>().buttonPrefab;
        many.levelsCount = 10;
        many.mustInRect = new Rect(0f, 0f, 600f, 200f);
        ten.SetActive(true);
        Engine.Frame();
        // Title is child 0, so the buttons are children 1 to 10 and their names are zero-padded to
        // two digits.
        Assert.Equal("Level 09", ten.transform.GetChild(9).gameObject.name);
        Assert.Equal("Level 10", ten.transform.GetChild(10).gameObject.name);
        // In a 600 × 200 rect, the sixth button lands at (0, 80).
        Assert.Equal(new Vector2(0f, 80f), ((RectTransform)ten.transform.GetChild(6)).anchoredPosition);

        // A level click first loads "Loading": the target level is not there after 1 + 45 frames,
        // and it is there after 10 more.
        select.GetChild(2).GetComponent<LevelSelectButton>().OnClick();
        Engine.Frame();
        Assert.Equal("Loading", Application.loadedLevelName);
        Engine.Frames(45);
        Assert.Equal("Loading", Application.loadedLevelName);
        Engine.Frames(10);
        Assert.Equal("Level 02", Application.loadedLevelName);
    }

    [Fact]
    public void ContractListShowsTheLevelsContracts_AndAcceptingResumesAndLoadsTheCargo()
    {
        Play.Fresh("baracuda.xml");
        // A saved "17" for contract 102 turns its row into a restart that shows 17s.
        PlayerPrefs.SetString("102", "17");
        Play.Scene("Level 01");
        ContractHolder[] rows = Play.Rows();
        Assert.Equal(new int[] { 101, 102 }, Array.ConvertAll(rows, r => r.id));
        // The first row shows pay +350, 5 cargo pieces and a 40 s limit. The second row is 170
        // down, and time stands still while the list is open.
        Assert.Equal(new string[] { "+350", "5", "40s" }, new string[] { rows[0].money_label.text, rows[0].cargo_label.text, rows[0].time_label.text });
        Assert.Equal(ContractState._cStart, rows[0]._state);
        Assert.Equal(ContractState._cRestart, rows[1]._state);
        Assert.Equal("17s", rows[1].time_label.text);
        Assert.Equal(-170f, ((RectTransform)rows[1].transform).anchoredPosition.y);
        Assert.Equal(0f, Time.timeScale);

        // Accepting resumes time, removes the list, loads 5 cargo pieces (child 4 is a Bag) and
        // shows the tutorial.
        rows[0].OnAcceptPressed();
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(GameObject.Find("ContractList"));
        Assert.Equal("Bag", GameObject.Find("Garbage").transform.GetChild(4).gameObject.name);
        Assert.Equal(5, GameObject.Find("Trigger").GetComponent<Trailer>().st_garbage_count);
        Assert.NotNull(GameObject.Find("Tutorial"));

        Play.Scene("Level 01");
        // Contract 102 loads Boxes, with at least 8 since child 7 exists, and has no tutorial.
        Play.Rows()[1].OnAcceptPressed();
        Assert.Equal("Box", GameObject.Find("Garbage").transform.GetChild(7).gameObject.name);
        Assert.Null(GameObject.Find("Tutorial"));
    }

    /// <summary>
    /// Loads the given contract, drops every cargo piece into the trailer, then takes out the first
    /// lost pieces. The clock starts when the car leaves Start; after the given frames, the car
    /// hits Secret twice and then Finish.
    /// </summary>
    static ContractHolder Run(int contract, int lost, int frames)
    {
        Play.Level("baracuda.xml", contract);
        Trailer trailer = GameObject.Find("Trigger").GetComponent<Trailer>();
        Transform cargo = GameObject.Find("Garbage").transform;
        for (int i = 0; i < cargo.childCount; i++)
        {
            trailer.SendMessage("OnTriggerEnter2D", cargo.GetChild(i).GetComponent<Collider2D>());
        }
        for (int i = 0; i < lost; i++)
        {
            trailer.SendMessage("OnTriggerExit2D", cargo.GetChild(i).GetComponent<Collider2D>());
        }
        Collider2D car = GameObject.Find("Car").GetComponent<Collider2D>();
        Engine.Frames(10);
        // The timer stays at zero until the car leaves the Start trigger.
        Assert.Equal("00:00:00", car.GetComponent<PlayerBehavior>().timer);
        Play.Send("Start", "OnTriggerExit2D", car);
        Engine.Frames(frames);
        Play.Send("Secret", "OnTriggerEnter2D", car);
        Play.Send("Secret", "OnTriggerEnter2D", car);
        Play.Send("Finish", "OnTriggerEnter2D", car);
        return GameObject.Find("LevelEnd").GetComponent<LevelEnd>().contract;
    }

    [Fact]
    public void TheFinishCompletesAFullLoad_FailsAPartOrNone_AndPaysTheDeliveredShare()
    {
        // A full load over 160 frames completes contract 101, paying 350 on top of a 50 that every
        // run pays, since the contractless run gives exactly 50.
        ContractHolder full = Run(1, 0, 160);
        Assert.StartsWith("00:03:", GameObject.Find("Car").GetComponent<PlayerBehavior>().timer);
        Assert.Equal(ContractState._cCompleted, full._state);
        Assert.Equal(50 + 350, Player.Instance.Coins);
        // The saved 37 matches the 40 s limit less the 3 s on the timer. Time is stopped on the
        // end screen until Next is pressed.
        Assert.Equal("37", PlayerPrefs.GetString("101"));
        Assert.Equal(0f, Time.timeScale);
        GameObject.Find("NextLevelBtn").GetComponent<Button>().onClick.Invoke();
        Assert.Equal("Level 02", Player.Instance.currentLevel);
        Assert.Equal(1f, Time.timeScale);

        // Losing 3 pieces fails contract 102 but pays +312 for what was delivered.
        ContractHolder part = Run(2, 3, 100);
        Assert.Equal(ContractState._cFailed, part._state);
        Assert.Equal("+312", part.money_label.text);
        Assert.Equal(50 + 312, Player.Instance.Coins);
        // A failed contract saves no time.
        Assert.Equal("", PlayerPrefs.GetString("102"));

        ContractHolder none = Run(0, 0, 100);
        Assert.Equal(ContractState._cFailed, none._state);
        Assert.Equal(50, Player.Instance.Coins);

        Play.Scene("Level 02");
        // NextLevel from Level 02 returns to the menu.
        GameObject.Find("TopPanel").GetComponent<TopPanel>().NextLevel();
        Assert.Equal("Menu", Player.Instance.currentLevel);
    }

    [Fact]
    public void ABetterTimeReplacesTheBest_AndTheMedalFollowsTheLevelsTimes()
    {
        Play.Fresh("baracuda.xml");
        // Saved best time is stored as "time|flag"; only the time part is shown.
        PlayerPrefs.SetString("Level 01", "00:25:00|False");
        Play.Scene("Level 01");
        GameLevel level = GameObject.Find("GameLevel").GetComponent<GameLevel>();
        Assert.Equal("00:25:00", GameObject.Find("BestTime").GetComponent<Text>().text);
        // Console output is captured to read the medal lines, and the finally block restores the
        // console.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            // 26:00 is slower than 25:00 and leaves the best unchanged, while 19:50 replaces it.
            level.LevelEnded("00:26:00", null);
            Assert.Equal("00:25:00", level.bestTime);
            level.LevelEnded("00:19:50", null);
            level.LevelEnded("00:40:00", null);
            level.LevelEnded("00:59:00", null);
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Equal("00:19:50|False", PlayerPrefs.GetString("Level 01"));
        // In call order, the four times earn Silver, Gold, Bronze and Bad.
        Assert.Matches("result: Silver\\s.*result: Gold\\s.*result: Bronze\\s.*result: Bad", log.ToString().Replace("\n", " "));
    }

    [Fact]
    public void TerrainColliderIsRebuiltFromTheFillShape_AndClearedForAShortOrCrossingCurve()
    {
        Engine.LoadScene("Loading");
        e2dTerrain terrain = new GameObject("Hill", typeof(e2dTerrain)).GetComponent<e2dTerrain>();
        terrain.TerrainColliderTag = "Ground";
        // Three points give a five-point path: the curve, then (10, 0) and (0, 0) below its ends.
        // The collider also takes the terrain's tag.
        terrain.TerrainCurve.AddRange(new Vector2[] { new Vector2(0f, 2f), new Vector2(5f, 4f), new Vector2(10f, 1f) });
        e2dTerrainColliderMesh mesh = new e2dTerrainColliderMesh(terrain);
        mesh.RebuildMesh();
        PolygonCollider2D pc = mesh.gameObject.GetComponent<PolygonCollider2D>();
        Assert.Equal(new Vector2[] { new Vector2(0f, 2f), new Vector2(5f, 4f), new Vector2(10f, 1f), new Vector2(10f, 0f), new Vector2(0f, 0f) }, pc.GetPath(0));
        Assert.Equal("Ground", mesh.gameObject.tag);

        // Segment (10, 1)-(3, 5) crosses (0, 2)-(5, 4) between x = 3 and x = 5, so the rebuilt
        // path shrinks to a single point.
        terrain.TerrainCurve.Add(new Vector2(3f, 5f));
        mesh.RebuildMesh();
        Assert.Single(pc.GetPath(0));

        // Removing the crossing point restores the five-point path.
        terrain.TerrainCurve.RemoveAt(3);
        mesh.RebuildMesh();
        Assert.Equal(5, pc.GetPath(0).Length);
        // Leaving one curve point also yields a single-point path.
        terrain.TerrainCurve.RemoveRange(1, 2);
        mesh.RebuildMesh();
        Assert.Single(pc.GetPath(0));
    }
}
