// Stand-in for the FingerGestures plug-in's PointCloudGestureTemplate: a ScriptableObject holding
// the points of a gesture outline.
using System.Collections.Generic;
using UnityEngine;

public class PointCloudGestureTemplate : ScriptableObject
{
    public List<Vector2> points = new List<Vector2>();

    public int PointCount { get { return points.Count; } }

    public Vector2 GetPosition(int index)
    {
        return points[index];
    }
}
