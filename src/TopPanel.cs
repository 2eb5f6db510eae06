using UnityEngine;
using UnityEngine.UI;

public class TopPanel : MonoBehaviour
{
    public void SetBestTimeText(string time)
    {
        GetComponentInChildren<Text>().text = time;
    }

    /// <summary>
    /// Loads the next level through the loading scene, or the menu after the last level.
    /// </summary>
    public void NextLevel()
    {
        int next = LevelData.getLevelIndID(Application.loadedLevelName);
        Player.Instance.currentLevel = next < LevelData.LEVELS.Length ? LevelData.LEVELS[next] : "Menu";
        Player.ResumeGame();
        Application.LoadLevel("Loading");
    }
}
