/*
 * Each frame, eases this object toward the mouse point, projected distanceFromCamera units in
 * front of the main camera.
 */
using UnityEngine;

public class Cursor : MonoBehaviour
{
    public float speed = 8f;
    public float distanceFromCamera = 5;

    void Update()
    {
        var mousePos = Input.mousePosition;
        mousePos.z = distanceFromCamera;
        var touch = Camera.main.ScreenToWorldPoint(mousePos);
        // Example: speed 8 and deltaTime 0.1 give 1 - e^-0.8 ≈ 0.55 of the remaining gap,
        // independent of frame rate.
        var t = Vector3.Lerp(transform.position, touch, 1 - Mathf.Exp(-speed * Time.deltaTime));
        this.transform.position = t;
    }
}
