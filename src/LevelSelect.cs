using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On the first enable, loads the completed-contract total, then creates levelsCount buttons with
/// names and labels for levels 1 and up. It lays them out left to right in rows inside mustInRect,
/// and Update repeats that layout every frame.
/// </summary>
public class LevelSelect : MonoBehaviour
{
    public Transform buttonPrefab;
    public int levelsCount = 1;
    public float x_offset = 120.0f;
    public float y_offset = 120.0f;
    public Rect mustInRect;

    private bool isInitialized;

    void OnEnable()
    {
        if(!isInitialized) {
            Player.Instance.contractsCompleted = LevelData.GetAllLevelCompletedContracts();
            for (int i = 0; i < levelsCount; i ++)
            {
                string objectName;
                // Names pad numbers below 10 ("Level 01" to "Level 09").
                if(i + 1 < 10) {
                    // Adding the char '0' to the string yields "Level 01" to "Level 09".
                    objectName = "Level"+ ' '+ '0' + (i+1);
                } else {
                    objectName = "Level"+ ' ' + (i+1);
                }

                Transform lvlbtn = Instantiate(buttonPrefab) as Transform;
                lvlbtn.SetParent(transform);
                lvlbtn.gameObject.name = objectName;
                LevelSelectButton tmp = lvlbtn.gameObject.GetComponent<LevelSelectButton>();
                tmp.PrepareText(i+1);
                Text text = lvlbtn.GetComponentInChildren<Text>();
                if(text) {
                    text.text = (i+1).ToString();
                }
            }
            UpdateButtonsPossition();
            isInitialized = true;
        }
    }
    void UpdateButtonsPossition()
    {
        float new_x = mustInRect.x;
        float new_y = mustInRect.yMax;
        // Starts at child 1, so the first child is not positioned.
        for (int i = 1; i < transform.childCount; i ++)
        {
            Transform child = transform.GetChild(i);
            RectTransform tmp = child.gameObject.GetComponent<RectTransform>();
            tmp.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            tmp.anchoredPosition = new Vector2(new_x, new_y);
            new_x += x_offset;
            // Wraps to a new row once x passes xMax - x_offset/2. With x 0, xMax 500 and offset
            // 120, the positions are 0, 120, 240 and 360, then 480 > 440 wraps.
            if(new_x > mustInRect.xMax-x_offset/2) {
                new_x = mustInRect.x;
                new_y -= y_offset;
            }
        }
    }
    void Update()
    {
        UpdateButtonsPossition();
    }
}
