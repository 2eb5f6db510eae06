using UnityEngine;

public class Loading : MonoBehaviour
{
    public float delay;
    private float tlld;

    /// <summary>
    /// A non-zero loadingDelay overrides the inspector delay once, then is cleared.
    /// </summary>
    void Start()
    {
        tlld = delay;
        if (Player.Instance.loadingDelay != 0)
        {
            tlld = Player.Instance.loadingDelay;
        }
        Player.Instance.loadingDelay = 0;
    }

    void Update()
    {
        tlld -= Time.deltaTime;
        // After the delay this calls LoadLevel every frame until the scene changes.
        if (tlld < 0.0f)
        {
            Application.LoadLevel(Player.Instance.currentLevel);
        }
    }
}
