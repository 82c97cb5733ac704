/*
 * Turns the camera by how far the mouse moved since the last frame, adding the pixel deltas
 * straight into yaw and pitch angles, with no clamp on pitch.
 */
using UnityEngine;

public class CameraControlScript : MonoBehaviour {

    float m_AngleY;
    float m_AngleZ;

    Vector3 m_PrevMousePosition;

	// Use this for initialization
	void Start () {
        m_PrevMousePosition = Input.mousePosition;
        Cursor.lockState = CursorLockMode.Confined;
	}
	
	// Update is called once per frame
	void Update () {
        Vector3 mousePos = Input.mousePosition;
        // Deltas come from the absolute cursor position, so turning stops once the confined cursor
        // reaches the window edge.
        m_AngleZ += mousePos.y - m_PrevMousePosition.y;
        m_AngleY += mousePos.x - m_PrevMousePosition.x;

        transform.rotation = Quaternion.Euler(-m_AngleZ, m_AngleY, 0f);
        Cursor.visible = false;

        m_PrevMousePosition = Input.mousePosition;
	}
}
