using UnityEngine;

/// <summary>
/// Passes a Player-tagged collider's entry and exit on this 2D trigger to the car's PlayerBehavior
/// as BeginTriger and AcceptTriger. It passes itself along with them, so trigerType and secretCosts
/// reach the handler.
/// </summary>
public class LevelTriger : MonoBehaviour
{
    public TrigerType trigerType;
    public int secretCosts;
    private PlayerBehavior delegatedPlayer;
    void Start()
    {
        delegatedPlayer = GameObject.Find("Car").GetComponent<PlayerBehavior>();
        if (delegatedPlayer == null)
        {
            Debug.Log("LevelTriger.cs - delegatedPlayer is null");
            enabled = false;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            delegatedPlayer.BeginTriger(this);
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            delegatedPlayer.AcceptTriger(this);
        }
    }
}
