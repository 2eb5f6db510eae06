using UnityEngine;


/// <summary>
/// Keeps a brake disc sprite on its wheel each frame without turning with the wheel.
/// </summary>
public class BrakeDisc : MonoBehaviour {
    public Transform wheal;

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        Vector3 pos = wheal.position;
        // Only x and y follow the wheel; the disc keeps its own z.
        pos.z = gameObject.transform.position.z;
        gameObject.transform.position = pos;
	}
}
