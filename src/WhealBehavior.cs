using UnityEngine;

/// <summary>
/// Tells the car on its parent whether this wheel touches the ground.
/// </summary>
public class WhealBehavior : MonoBehaviour
{
    public Wheal wheal;

    void OnCollisionEnter2D(Collision2D collision)
    {
        transform.parent.GetComponent<CarBehavior>().OnWhealCollide(this, false);
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        transform.parent.GetComponent<CarBehavior>().OnWhealCollide(this, true);
    }
}
