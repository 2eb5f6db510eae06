using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the example does: a fresh save, the example's scenes, frames and touches.
/// </summary>
static class Play
{
    static Play()
    {
        Scenes.Register();
    }

    public static void Fresh(string car)
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        Input.touches = new Touch[0];
        Input.axes.Clear();
        Player.Instance.Car = car;
    }

    public static void Scene(string name)
    {
        Engine.LoadScene(name);
        Engine.Frame();
    }

    /// <summary>
    /// Level 01 started with the given car; contract 0 accepts none.
    /// </summary>
    public static CarBehavior Level(string car, int contract)
    {
        Fresh(car);
        Scene("Level 01");
        if (contract > 0)
        {
            Rows()[contract - 1].OnAcceptPressed();
        }
        return GameObject.Find("Car").GetComponent<CarBehavior>();
    }

    public static ContractHolder[] Rows()
    {
        return GameObject.Find("List").GetComponentsInChildren<ContractHolder>();
    }

    public static void Touch(float x)
    {
        Input.touches = new Touch[] { new Touch { position = new Vector2(x, 10f) } };
    }

    public static void Send(string name, string message, Component other)
    {
        GameObject.Find(name).transform.SendMessage(message, other);
    }
}
