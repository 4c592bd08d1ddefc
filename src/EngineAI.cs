using System.Collections.Generic;
using UnityEngine;

public class EngineAI
{
    public List<GameObject> Balls { get; set; }
    public GameObject whiteBall;

    public Ray ray;
    public RaycastHit raycastHit;
    int angle;
    Vector3 directions;


    /// <summary>
    /// The rays start at the white ball, so the caller hands it in.
    /// </summary>
    public EngineAI(GameObject whiteBall)
    {
        this.whiteBall = whiteBall;
        ray.direction = new Vector3(0, 0, 0);
        ray.origin = whiteBall.transform.position;
    }

    public void Iterate()
    {
        for (int i = 0; i < 36; i++)
        {
        }
    }
}
