/*
 * Layers the child health bars by distance from the main camera. Start records only the children
 * present at that moment. Each Update sorts them nearest first by squared distance from the camera
 * to the world point of each bar's screen position, then rewrites the sibling order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HealthbarRoot : MonoBehaviour
{
    private Camera cam;
    private Transform cameraTransform;
    public List<Transform> healthBars = new List<Transform>();
    void Start()
    {
        cam = Camera.main;
        cameraTransform = cam.transform;
        for (int i = 0; i < transform.childCount; i++)
        {
            healthBars.Add(transform.GetChild(i));
        }
    }
    void Update()
    {
        healthBars.Sort(DistanceCompare);
        for (int i = 0; i < healthBars.Count; i++)
        {
            // Reverses the sorted order: with three bars, the nearest one (i = 0) gets sibling
            // index 2, the last slot.
            healthBars[i].SetSiblingIndex(healthBars.Count - (i + 1));
        }
    }
    private int DistanceCompare(Transform a, Transform b)
    {
        Vector3 a3 = WorldPos(a.position) - cameraTransform.position;
        float aMagnitude =  Mathf.Abs(a3.sqrMagnitude);
        Vector3 b3 = WorldPos(b.position) - cameraTransform.position;
        float bMagnitude = Mathf.Abs(b3.sqrMagnitude);
        return aMagnitude.CompareTo(bMagnitude);
    }

    private Vector3 WorldPos(Vector3 pos)
    {
        return cam.ScreenToWorldPoint(pos);
    }
}
