using UnityEngine;

public class LevelSelectButton : MonoBehaviour
{
    private string levelName;

    public void PrepareText(int level)
    {
        levelName = "Level " + level.ToString("00");
    }

    /// <summary>
    /// The button's click: loads the level through the loading scene.
    /// </summary>
    public void OnClick()
    {
        Player.Instance.currentLevel = levelName;
        Application.LoadLevel("Loading");
    }
}
