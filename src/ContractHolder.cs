/*
 * Represents one contract row in a list. LoadContract fills money, cargo, time and type from a
 * '|'-separated string. SetState shows one of five named child objects after hiding them all, and
 * OnAcceptPressed passes the row to whoever subscribed to OnAccept. CompleteContract stores the
 * remaining time in PlayerPrefs under the contract id, and on the next LoadContract that stored
 * value turns the row green, switches it to restart, and replaces the time.
 */
using UnityEngine;
using UnityEngine.UI;


public class ContractHolder : MonoBehaviour
{

    public int money;
    public int cargo;
    public float time;
    public int id;
    public int type;
    public Text money_label;
    public Text cargo_label;
    public Text time_label;

    /// <summary>
    /// Subscribers get the pressed row itself, so they can read its fields.
    /// </summary>
    public delegate void OnAcceptHandler(ContractHolder contract);
    public OnAcceptHandler OnAccept;

    public ContractState _state;

    public void OnAcceptPressed()
    {
        if(OnAccept != null) OnAccept(this);
    }
    /// <summary>
    /// The expected fields are id|money|cargo|time|type, for example "205|300|10|60|1|". The
    /// trailing separator only adds an empty sixth field that is never read.
    /// </summary>
    public void LoadContract(string data)
    {
        string[] parameters = data.Split(new char[]{'|'});
        int.TryParse(parameters[0],out id);

        // PlayerPrefs.GetString returns "" for a missing key, so a non-empty value means the
        // contract was completed before.
        if(PlayerPrefs.GetString(id.ToString()).Length>0) {
            parameters[3] = PlayerPrefs.GetString(id.ToString());
            GetComponent<Image>().color = Color.green;
            SetState(ContractState._cRestart);

        } else {
            SetState(ContractState._cStart);
        }

        int.TryParse(parameters[1],out money);
        int.TryParse(parameters[2],out cargo);
        float.TryParse(parameters[3],out time);
        int.TryParse(parameters[4],out type);

        UpdateLabels();
    }




    public void CopyContract(ContractHolder other) 
    {
        // Unity's bool conversion is false for null or destroyed objects. Only data fields are
        // copied, not state or color.
        if(other) {
            id = other.id;
            money = other.money;
            time = other.time;
            cargo = other.cargo;
            type = other.type;
            UpdateLabels();
        }
    }
    public void UpdateLabels()
    {
        money_label.text = "+"+ money;
        cargo_label.text = "" + cargo;
        time_label.text = "" + time+ "s";
    }

    /// <summary>
    /// ResetStates hides all five children first, so only the chosen one stays visible. The three
    /// status cases also move their child to x = -99.
    /// </summary>
    public void SetState(ContractState state) 
    {
        _state = state;
        ResetStates();
        Transform target = null;
        bool needfix = false;
        switch (_state)
        {
        case ContractState._cFailed:
            target = transform.FindChild("failed");
            needfix = true;
            break;
        case ContractState._cProgress:
            target = transform.FindChild("inProgress");
            needfix = true;
            break;
        case ContractState._cCompleted:
            target= transform.FindChild("completed");
            needfix = true;
            break;
        case ContractState._cStart:
            target = transform.FindChild("Accept_btn");
            break;
        case ContractState._cRestart:
            target = transform.FindChild("Restart_btn");
            break;
        }
        target.gameObject.SetActive(true);
        if(needfix) {
            RectTransform tmp = target.gameObject.GetComponent<RectTransform>();
            Vector2 anchor = tmp.anchoredPosition;                                                
            anchor.x = -99;
            tmp.anchoredPosition = anchor;
        }
    }
    private void ResetStates()
    {
        transform.FindChild("failed").gameObject.SetActive(false);
        transform.FindChild("inProgress").gameObject.SetActive(false);
        transform.FindChild("completed").gameObject.SetActive(false);
        transform.FindChild("Accept_btn").gameObject.SetActive(false);
        transform.FindChild("Restart_btn").gameObject.SetActive(false);
    }
    public void CompleteContract(float c_time)
    {
        
        Debug.Log(id.ToString());
        Player.Instance.contractsCompleted++;
        // Stores the time left. For example, time 60 and c_time 45 store "15", which LoadContract
        // later reads back as this contract's time.
        PlayerPrefs.SetString(id.ToString(), (time - c_time).ToString());
        PlayerPrefs.Save();
    }

    void Start()
    {

    }

   
}
