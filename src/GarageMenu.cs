using UnityEngine;

/// <summary>
/// Applies a clicked upgrade through the car settings and reports a positive result level to
/// analytics. It then deactivates and reactivates every child GarageButton so each OnEnable
/// recomputes its cost and state.
/// </summary>
public class GarageMenu : MonoBehaviour
{

    public void OnUpgrade(GarageButton sender)
    {
        if (sender)
        {
            int result = Player.Instance.carSettings.AcceptUpgrade(sender.type);
            if (result > 0)
            {
                Player.Instance.analytics.CarUpgrade(sender.type.ToString(), result);
            }

        }
        ResetButtons();
    }
    private void ResetButtons()
    {
        GarageButton[] buttons = gameObject.GetComponentsInChildren<GarageButton>();
        foreach (GarageButton b in buttons)
        {
            b.gameObject.SetActive(false);
            b.gameObject.SetActive(true);
        }
    }
}
