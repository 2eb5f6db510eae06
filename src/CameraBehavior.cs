using UnityEngine;

/// <summary>
/// Orthographic camera that follows the car and zooms out as the distance it has to travel grows.
/// </summary>
public class CameraBehavior : MonoBehaviour {
    public bool isCameraOut = true;

    public float start_x_offset;
    public float xOffset;
    public float yOffset;
    public float sizeStep;
    public float size = 2f;
    public float maxSize;
    public float sizeOffset;
    public bool Disabled;

	// Use this for initialization
	void Start () {
        // The zoom starts at its minimum, sizeOffset, not at the field's initial value of 2.
        size = sizeOffset;
        Vector3 cameraPos = transform.position;
        cameraPos.x += start_x_offset;
        cameraPos.y += yOffset;
        cameraPos.z = -20f;

        Camera.main.transform.position = cameraPos;

        // Following stays off until other code clears Disabled, leaving the camera at its start
        // position.
        Disabled = true;
	}
	
	// Update is called once per frame
	void Update () {
        if (Disabled) {
            return;
        }
        Camera _camera = Camera.main;
        
        Vector3 carPos = gameObject.transform.position;
        carPos.z = -20f;
        carPos.x += xOffset;
        carPos.y += yOffset;
        
        if (isCameraOut) {
            // Distance the car moved since the last frame.
            float distance = Vector2.Distance(carPos, _camera.transform.position);

            // A stationary car returns early, so the camera keeps its previous position and size.
            if (distance == 0f) {
                return;
            }

            //Size: from the speed, the distance over frame time, where 25 units a second counts as 1,
            // so that the zoom does not depend on frame rate.
            float temp_size = (distance / Time.deltaTime / 25f * 1.3f / 1.5f) * (maxSize - sizeOffset) + sizeOffset;
            // Caps the zoom change at sizeStep per frame, which prevents sudden jumps when the car
            // suddenly speeds up.
            if (Mathf.Abs(temp_size - size) > sizeStep) {
                if (temp_size > size) {
                    temp_size = size + sizeStep;
                } else {
                    temp_size = size - sizeStep;
                }
            }
            size = temp_size;

        }
        
        // The camera snaps straight to the offset car position; only the size is smoothed.
        _camera.transform.position = carPos;
        _camera.orthographicSize = size;
	}
}
