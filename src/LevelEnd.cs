using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// When enabled, pauses the game, copies the car's current contract into the summary row, and
/// judges delivery from the trailer trigger's garbage counts. Only full delivery completes the
/// contract and wires the next-level button. In every case past the zero check, the payout is the
/// contract money scaled by the delivered fraction.
/// </summary>
public class LevelEnd : MonoBehaviour
{
    public float cargo_delivered;
    public TopPanel top_panel;
    public ContractHolder contract;
    private void OnEnable() 
    {
        Player.PauseGame();
        PlayerBehavior delegatedPlayer = GameObject.Find("Car").GetComponent<PlayerBehavior>();
        ContractHolder current_contract = delegatedPlayer.current_contract;
        contract.CopyContract(current_contract);
        Trailer _trailer = GameObject.Find("Trailer_test").transform.FindChild("Base").FindChild("Trigger").GetComponent<Trailer>();
        // A starting count of 0 ends here with no payout, before the division below.
        if(_trailer.st_garbage_count == 0) {
            // Contracts with id 0 are not reported to analytics.
            if(contract.id!=0) {
              Player.Instance.analytics.FailContract(contract.id);
            }                  
            contract.SetState(ContractState._cFailed);
            //Faild contract
            return;
        }
        // For example, 8 of 10 gives 0.8, so a 300 contract pays 240 and counts as failed.
        cargo_delivered = (float)_trailer.cr_garbage_count/ _trailer.st_garbage_count;
        Debug.Log("cargo_delivered" + cargo_delivered);
        float ctime = 0.0f;
        // The second ':'-separated field of the timer is taken as the run time.
        float.TryParse(delegatedPlayer.timer.Split(new char[]{':'})[1], out ctime);
        if(cargo_delivered == 1.0f)
        {
            delegatedPlayer.current_contract.CompleteContract(ctime);
            Player.Instance.analytics.CompleteContract(contract.id);
            contract.SetState(ContractState._cCompleted);
            contract.GetComponent<Image>().color = Color.green;
            Button btn = transform.FindChild("NextLevelBtn").GetComponent<Button>();
            btn.onClick.RemoveAllListeners();
            // Removing listeners first keeps repeated enables from stacking handlers.
            btn.onClick.AddListener(()=> {
             top_panel.NextLevel();
            });
            // All done
        } else {
            //Failed 
            if(contract.id!=0) {
              Player.Instance.analytics.FailContract(contract.id);
            }
            contract.SetState(ContractState._cFailed);
        }

        int money = (int)(contract.money * cargo_delivered);
        contract.money = money;
        contract.UpdateLabels();
        Player.Instance.Coins += money;
    }
}
