using UnityEngine;


/// <summary>
/// Moves this object to the followed transform plus an offset, keeping its own depth.
/// </summary>
public class CameraFollow : MonoBehaviour {
    public Transform follow;
    public float OffsetX;
    public float OffsetY;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // With no target assigned, the object stays where it is.
        if (follow) {
            Vector3 currPos = follow.position;
            currPos.z = transform.position.z;
            currPos.x += OffsetX;
            currPos.y += OffsetY;

            transform.position = currPos;
        }
	}
}
