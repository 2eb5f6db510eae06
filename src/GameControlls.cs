using UnityEngine;

/// <summary>
/// Turns touches into the car's control state every frame. A touch on the left half of the screen
/// means left and a touch elsewhere means right. With no touches, or while timeScale is 0, the
/// state is none.
/// </summary>
public class GameControlls : MonoBehaviour
{
    private CarBehavior car;

    void Start()
    {
        car = GameObject.Find("Car").GetComponent<CarBehavior>();
        if (car == null)
        {
            Debug.Log("GameControlls.cs car is null");
        }
    }

    void Update()
    {
        // Finds the car again if the reference has become null or destroyed.
        if (!car)
        {
            car = GameObject.Find("Car").GetComponent<CarBehavior>();
        }
        if (Input.touchCount > 0 && Time.timeScale > 0)
        {
            // Every touch writes the state, so the last touch in the array wins when fingers are
            // on both halves.
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.touches[i];
                if (touch.position.x < Screen.width / 2)
                {
                    car.controllsState = GameControllsState._kLeft;
                }
                else
                {
                    car.controllsState = GameControllsState._kRight;
                }
            }
        }
        else
        {
            car.controllsState = GameControllsState._kNone;
        }
    }
}
