using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one upgrade category each time it is enabled. It moves the progress marker to the current
/// level, then either shows "Maximum" and disables the button, or looks up the next level's upgrade
/// and shows its cost. The button is enabled only when coins cover that cost, and the cost text
/// turns red when they don't. GarageMenu re-runs this by toggling the object.
/// </summary>
public class GarageButton : MonoBehaviour
{
    public CarUpgrade upgrade;
    public UpgradeType type;
    public Text cost;


    private string label_text;
    private string cost_text;
    private Color cost_color;
    private Button button;

    // Editor SP
    public RectTransform upgrade_progress;
    /// <summary>
    /// Marker x for levels 1 to 4, read at index level - 1. Level 0, or a level above 4, falls
    /// outside the array.
    /// </summary>
    private float[] proggres_x = new float[] {-110, -78, -28, 25};

    void Start()
    {

    }
    void OnEnable()
    {
        // Caches the original label text and color on the first enable, since later enables
        // overwrite both.
        if(cost_text == null) {
            cost_text = cost.text;
            cost_color = cost.color;
        }
        button = transform.FindChild("Button").GetComponent<Button>();
        CarSettings settings = Player.Instance.carSettings;

        int currentLevel = settings.GetUpgradeLevel(type);
        SetProgress(currentLevel);

        if(settings.IsUpgradeMaxedout(type))
        {
            cost.text = "Maximum";
            button.interactable = false;
            return;
        }

        // Adding upgrade level, because we should show upgrades one ahead
        currentLevel++;

        switch (type)
        {
        case UpgradeType.kEngine:
            upgrade = settings.GetEngineUpgrade( currentLevel);
            break;
        case UpgradeType.kSuspension:
            upgrade = settings.GetSuspensionUpgrade(currentLevel);
            break;
        case UpgradeType.kTransmission:
            upgrade = settings.GetTransmissionUpgrade(currentLevel);
            break;
        case UpgradeType.kWheals:
            upgrade = settings.GetWhealsUpgrade(currentLevel);
            break;
        default:
            Debug.Log("fuck this");
            break;
        }
        // For example, with 150 coins and a cost of 200 the button is disabled and the text turns
        // red.
        button.interactable = (Player.Instance.Coins >= upgrade.cost);
        cost.text = cost_text + " "+ upgrade.cost;
        if(!button.interactable)
        {
            cost.color = Color.red;
        }
        else
        {
            cost.color = cost_color;
        }
    }
    private void SetProgress(int level)
    {
        Vector2 anchor = upgrade_progress.anchoredPosition;
        anchor.x = proggres_x[level-1];
        upgrade_progress.anchoredPosition = anchor;
    }
        
}
