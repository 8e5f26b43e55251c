/*
 * Rotates its object directly by mouse drag, scaling the frame's pixel movement by six with no
 * inertia or tilt limit and zeroing roll each frame. Its Back button loads build scene 6.
 */
using UnityEngine;

public class TouchRotation : MonoBehaviour
{
    private Vector3 deltaPos;
    private readonly float rotationSpeed = 6.0f;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            deltaPos = Input.mousePosition;
        }

        if (Input.GetMouseButton(0))
        {
            deltaPos -= Input.mousePosition;

            transform.Rotate(Vector3.down * Time.deltaTime * deltaPos.x * rotationSpeed);
            transform.Rotate(Vector3.right * Time.deltaTime * deltaPos.y * rotationSpeed);

            Vector3 rotation = transform.eulerAngles;
            rotation.z = 0.0f;
            transform.eulerAngles = rotation;

            deltaPos = Input.mousePosition;
        }
    }

    public void ButtonClick(GameObject current)
    {
        if (current.name.Equals("Back button"))
        {
            Application.LoadLevel(6);
        }
    }
}
