/*
 * Draws a gesture template as a polyline on the required LineRenderer, drawing any assigned
 * template at start, and restarts the attached animation to blink.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class PointCloudGestureRenderer : MonoBehaviour {

    private LineRenderer lineRenderer;
    public PointCloudGestureTemplate GestureTemplate;

    void Awake () {
        lineRenderer = GetComponent<LineRenderer>();
        // Points are placed relative to this object's transform.
        lineRenderer.useWorldSpace = false;
    }

    void Start () {
        if (GestureTemplate){
            Render(GestureTemplate);
        }
    }

    public void Blink () {
        GetComponent<Animation>().Stop();
        GetComponent<Animation>().Play();
    }

    public bool Render (PointCloudGestureTemplate template) {
        // Fewer than two points form no line, so the renderer stays unchanged.
        if (template.PointCount < 2){
            return false;
        }
        lineRenderer.SetVertexCount(template.PointCount);
        for (int pointIndex = 0; pointIndex < template.PointCount; pointIndex++){
            lineRenderer.SetPosition(pointIndex, template.GetPosition(pointIndex));
        }
        return true;
    }
}
