using UnityEngine;

public class Tutorial : MonoBehaviour
{
    /// <summary>
    /// The tutorial shows the first time only.
    /// </summary>
    public void Show()
    {
        if (PlayerPrefs.GetInt("tutorial_shown") == 1)
        {
            gameObject.SetActive(false);
            return;
        }
        PlayerPrefs.SetInt("tutorial_shown", 1);
        PlayerPrefs.Save();
    }
}
