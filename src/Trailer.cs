using UnityEngine;

/// <summary>
/// Counts the cargo inside the trailer: st_garbage_count is what was loaded, cr_garbage_count what is
/// in it now.
/// </summary>
public class Trailer : MonoBehaviour
{
    public int st_garbage_count;
    public int cr_garbage_count;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Garbage")
        {
            cr_garbage_count++;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Garbage")
        {
            cr_garbage_count--;
        }
    }
}
