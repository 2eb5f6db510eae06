using UnityEngine;

/// <summary>
/// Keeps a level's best time and secret flag, stored as "bestTime|secret" in PlayerPrefs under the
/// scene name. It loads them at start, shows the best time on the TopPanel, and listens to the
/// car's LevelHandler. When a level ends it updates the best time, grades the run against the gold,
/// silver and bronze thresholds, and saves.
/// </summary>
public class GameLevel : MonoBehaviour
{
    public string bestTime;
    public string goldTime;
    public string silverTime;
    public string bronzeTime;

    private bool secret;
    private string levelName;

    private readonly string defaultBest = "00:00:00";

    void Start()
    {
        levelName = Application.loadedLevelName;

        PlayerBehavior delegatedPlayer = GameObject.Find("Car").GetComponent<PlayerBehavior>();
        delegatedPlayer.LevelHandler += LevelEnded;

        if(PlayerPrefs.HasKey(levelName)) {
            string data = PlayerPrefs.GetString(levelName);
            string[] values = data.Split(new char[]{'|'});

            bestTime = values[0];
            bool.TryParse(values[1],out secret);
        } else {
            bestTime = defaultBest;
            secret = false;
        }
        TopPanel topPanel = GameObject.Find("TopPanel").GetComponent<TopPanel>();
        topPanel.SetBestTimeText(bestTime);

    }
    /// <summary>
    /// Needs at least three ':'-separated fields, or indexing throws IndexOutOfRangeException. A
    /// field that fails to parse becomes 0, and parsing uses the current culture.
    /// </summary>
    public float[] GetTimeFromString(string time)
    {
        float[] result = new float[3];
        string[] converter = time.Split(new char[]{':'});
        for (int i = 0; i < 3; i ++)
        {
            float.TryParse(converter[i], out result[i]);
        }
        return result;
    }

    public void LevelEnded(string levelTime, ContractHolder contract)
    {
        PlayerBehavior delegatedPlayer = GameObject.Find("Car").GetComponent<PlayerBehavior>();
        // remove listener
        delegatedPlayer.LevelHandler -= LevelEnded;
        // The default "00:00:00" would beat any real time under IsOneBestTwo, so it is replaced
        // outright.
        if(bestTime.Equals(defaultBest)) 
        {
            bestTime = levelTime;
        } else if(CheckBestTime(levelTime)) {
            bestTime = levelTime;
        }
        string level_result = string.Empty;
        if(IsOneBestTwo(levelTime, goldTime))
        {
            level_result = "Gold";
        } else if(IsOneBestTwo(levelTime, silverTime)) {
            level_result = "Silver";
        } else if(IsOneBestTwo(levelTime, bronzeTime)) {
            level_result = "Bronze";
        } else {
            level_result = "Bad";
        }
        Save();
        Debug.Log(" Level enden with time: " + levelTime + " and has result: " + level_result);
    }
    /// <summary>
    /// Compares the times field by field, and the first differing field decides. For example,
    /// "01:20:00" against "01:30:00" returns true at the second field. Equal times return false.
    /// </summary>
    private bool IsOneBestTwo(string one, string two)
    {
        bool result = false;
        float[] firstTime = GetTimeFromString(one);
        float[] secondTime = GetTimeFromString(two);
        for (int i = 0; i < 3; i ++)
        {
            if(firstTime[i] < secondTime[i]) {
                result = true;
                break;
            }
            if(firstTime[i] > secondTime[i]) {
                break;
            }
        }
        return result;
    }

    public bool CheckBestTime(string currentTime)
    {
        return IsOneBestTwo(currentTime, bestTime);
       
    }

    public void Save()
    {
        // bestTime|secret

        string data = string.Empty;
        // The secret flag is written back unchanged from what Start read.
        data += bestTime +"|"+secret;
        PlayerPrefs.SetString(levelName, data);
        PlayerPrefs.Save();
    }

}
