// Stand-in for the analytics service: each event is written to the log instead of being sent.
using UnityEngine;

public class Analytics
{
    public void CarUpgrade(string type, int level)
    {
        Debug.Log("Analytics: CarUpgrade " + type + " " + level);
    }

    public void CompleteContract(int id)
    {
        Debug.Log("Analytics: CompleteContract " + id);
    }

    public void FailContract(int id)
    {
        Debug.Log("Analytics: FailContract " + id);
    }
}
