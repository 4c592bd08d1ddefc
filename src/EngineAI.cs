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
    /// whiteBall is read before anything can set it, so it must hold a value at this point or the
    /// constructor throws.
    /// </summary>
    public EngineAI()
    {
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
