using UnityEngine;

/// <summary>
/// Counts down delay seconds, or Player.loadingDelay when that is non-zero, clears the override,
/// and then loads Player.currentLevel.
/// </summary>
public class Loading : MonoBehaviour
{
    public float delay;
    private float timeLeft;

    void Start()
    {
        timeLeft = delay;
        if (Player.Instance.loadingDelay != 0)
        {
            timeLeft = Player.Instance.loadingDelay;
        }
        Player.Instance.loadingDelay = 0;
    }

    void Update()
    {
        timeLeft -= Time.deltaTime;
        if (timeLeft < 0.0f)
        {
            Application.LoadLevel(Player.Instance.currentLevel);
        }
    }
}
