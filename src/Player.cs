using UnityEngine;

/// <summary>
/// The player's state across scenes: the chosen car and the coins are saved in PlayerPrefs.
/// </summary>
public class Player
{
    private static Player instance;

    public CarSettings carSettings;
    public int contractsCompleted;
    public float loadingDelay;
    public string currentLevel;
    public Analytics analytics = new Analytics();

    private string car;

    public static Player Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new Player();
            }
            return instance;
        }
    }

    private Player()
    {
        if (PlayerPrefs.HasKey(CSConstants.PLAYER_CAR))
        {
            Car = PlayerPrefs.GetString(CSConstants.PLAYER_CAR);
        }
    }

    /// <summary>
    /// The chosen car's file name, null when none was chosen; setting it loads its settings.
    /// </summary>
    public string Car
    {
        get { return car; }
        set
        {
            car = value;
            PlayerPrefs.SetString(CSConstants.PLAYER_CAR, value);
            PlayerPrefs.Save();
            carSettings = new CarSettings(value);
        }
    }

    public int Coins
    {
        get { return PlayerPrefs.GetInt(CSConstants.COINS); }
        set
        {
            PlayerPrefs.SetInt(CSConstants.COINS, value);
            PlayerPrefs.Save();
        }
    }

    public static void PauseGame()
    {
        Time.timeScale = 0f;
    }

    public static void ResumeGame()
    {
        Time.timeScale = 1f;
    }
}
