using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's run on a level: the accepted contract, the timer between the start and finish
/// triggers, and the secrets found.
/// </summary>
public class PlayerBehavior : MonoBehaviour
{
    public delegate void OnLevelEndHandler(string levelTime, ContractHolder contract);
    public OnLevelEndHandler LevelHandler;

    public ContractHolder current_contract;
    public GameObject levelEnd;
    // Run time as minutes:seconds:hundredths
    public string timer = "00:00:00";

    private bool isRunning;
    private float runTime;
    private List<LevelTriger> foundSecrets = new List<LevelTriger>();

    void Update()
    {
        if (isRunning)
        {
            runTime += Time.deltaTime;
            timer = string.Format("{0:00}:{1:00}:{2:00}", (int)(runTime / 60f), (int)(runTime % 60f), (int)(runTime * 100f % 100f));
        }
    }

    public void AcceptContract(ContractHolder c)
    {
        current_contract = c;
        GetComponent<CameraBehavior>().Disabled = false;
    }

    /// <summary>
    /// Leaving the start trigger starts the run.
    /// </summary>
    public void AcceptTriger(LevelTriger t)
    {
        if (t.trigerType == TrigerType.kStart)
        {
            isRunning = true;
        }
    }

    /// <summary>
    /// The finish ends the run and shows the level end; a secret pays once.
    /// </summary>
    public void BeginTriger(LevelTriger t)
    {
        switch (t.trigerType)
        {
        case TrigerType.kFinish:
            isRunning = false;
            if (LevelHandler != null) LevelHandler(timer, current_contract);
            levelEnd.SetActive(true);
            break;
        case TrigerType.kSecret:
            if (!foundSecrets.Contains(t))
            {
                foundSecrets.Add(t);
                Player.Instance.Coins += t.secretCosts;
            }
            break;
        }
    }
}
