using UnityEngine;

/// <summary>
/// Loads the accepted contract's cargo into the trailer, one prefab per cargo type.
/// </summary>
public class CargoGenerator : MonoBehaviour
{
    public Transform[] cargoPrefabs;

    public void SetCargo(int type)
    {
        int count = GameObject.Find("Car").GetComponent<PlayerBehavior>().current_contract.cargo;
        for (int i = 0; i < count; i++)
        {
            Transform piece = Instantiate(cargoPrefabs[type]) as Transform;
            piece.position = transform.position;
            piece.SetParent(transform);
        }
        transform.parent.FindChild("Base").FindChild("Trigger").GetComponent<Trailer>().st_garbage_count = count;
    }
}
