/*
 * Draws the cue's aiming guide each frame. A line runs from a point beside this marker to the
 * white ball, and a raycast from the white ball opposite the stick's right axis moves the marker
 * to the first hit and stretches AimLineToScale to that distance. The marker sprite and the line
 * show only while the stick is active.
 */
using UnityEngine;

public class AimingBall : MonoBehaviour
{
    private RaycastHit _hit;
    public GameObject AimLineToScale;

    public Material material;
    private LineRenderer _lineRenderer;

    // Use this for initialization
    void Start()
    {
        _lineRenderer = gameObject.AddComponent<LineRenderer>();
        _lineRenderer.material = material;
        // Start and end width are both 0.01, so the line has a constant thickness.
        _lineRenderer.SetWidth(0.01f, 0.01f);
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 lineStart = transform.position;
        // The line starts 0.24 units from the marker along the stick's right axis, using the
        // marker position from before this frame's raycast.
        lineStart += Game.GameController.Stick.transform.right.normalized*0.24f;
        GetComponent<SpriteRenderer>().enabled = Game.GameController.Stick.isActiveAndEnabled;
        _lineRenderer.enabled = Game.GameController.Stick.isActiveAndEnabled;
        _lineRenderer.SetPosition(0, lineStart);
        _lineRenderer.SetPosition(1, Game.GameController.WhiteBall.transform.position);

        if (Physics.Raycast(Game.GameController.WhiteBall.transform.position, -Game.GameController.Stick.transform.right, out _hit))
        {
            var distance = (_hit.point - Game.GameController.WhiteBall.transform.position).magnitude;
            // A hit 9 units from the white ball gives an x scale of 2, and a hit 4.5 units away
            // gives 1.
            var scaleAmt = distance/4.5f;
            AimLineToScale.transform.localScale = new Vector3(scaleAmt, 1, 1);
            // The marker moves only when the ray hits something, so on a miss it keeps its last
            // position.
            transform.position = _hit.point;
            var direction = _hit.transform.position - _hit.point;
            // Debug.DrawRay shows only in the editor's Scene view, so this has no effect on
            // gameplay.
            Debug.DrawRay(_hit.point, direction*100, Color.blue);
        }
    }
}
