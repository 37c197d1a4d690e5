/*
 * Turns its object to face the main camera every frame.
 */
using UnityEngine;

public class lookatcamera : MonoBehaviour
{
    void Update()
    {
        this.gameObject.transform.LookAt(Camera.main.transform);
    }
}
