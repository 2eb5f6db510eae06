using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Xml;

/// <summary>
/// Builds the scene's contract rows at start from the level XML. Each row is placed under
/// listPanel, offsetY below the previous one, and the panel grows to fit before the game is paused.
/// Accepting a row hides the list, resumes the game, hands the contract to the car and sets the
/// trailer's cargo type, then shows the tutorial.
/// </summary>
public class ContractList : MonoBehaviour
{
    public Transform contract_holder_prefab;
    public Transform listPanel;
    public Transform tutorial;

    public float offsetY;
    public float startOffsetY;

    void Start()
    {
        int counter = 0;
        XmlDocument helper = LevelData.readLevelData(Application.loadedLevelName);
        XmlNodeList contracts = helper.SelectSingleNode("contracts").ChildNodes;
        int level_index = LevelData.getLevelIndID(Application.loadedLevelName);
        foreach (XmlNode node in contracts)
        {
            RectTransform content = Instantiate(contract_holder_prefab) as RectTransform;
            content.parent = listPanel;
            content.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            // Row n (counted from 0) sits at y = -(n * offsetY) - startOffsetY. With offsetY 100
            // and startOffsetY 20 the rows land at -20, -120 and -220.
            content.anchoredPosition = new Vector3(0.0f, -(counter++ * offsetY) - startOffsetY, 0.0f);
            ContractHolder holder = content.gameObject.GetComponent<ContractHolder>();
            holder.OnAccept += OnAccept;
            // Retrive contract from xml
            string data = string.Empty;
            // Attributes are joined in document order, so their XML order must match
            // LoadContract's id|money|cargo|time|type.
            foreach (XmlAttribute attr in node.Attributes)
            {
                if(attr.Name == "id") {
                    int id = 0;
                    int.TryParse(attr.Value, out id);
                    // Prefixes the level index so ids differ across levels. For example, level
                    // index 3 and id 5 give 305.
                    data += ""+(level_index*100+id) +"|";
                } else {
                    data += attr.Value + "|";
                }
            }
            holder.LoadContract(data);
        }

        RectTransform panel = listPanel.gameObject.GetComponent<RectTransform>();
        // The height covers every row: counter * offsetY + startOffsetY.
        panel.sizeDelta = new Vector2(panel.sizeDelta.x, (counter * offsetY + startOffsetY));

       Player.PauseGame();

    }
    public void OnAccept(ContractHolder contract) {
        gameObject.SetActive(false);
        Player.ResumeGame();
        GameObject.Find("Car").GetComponent<PlayerBehavior>().AcceptContract(contract);
        GameObject.Find("Trailer_test").transform.FindChild("Garbage").GetComponent<CargoGenerator>().SetCargo(contract.type);
        tutorial.gameObject.SetActive(true);
        tutorial.gameObject.GetComponent<Tutorial>().Show();
        //oparate recived contract and give player ability to play
    }
}
