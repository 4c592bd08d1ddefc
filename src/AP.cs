using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Clicking toggles this sprite between faded in and out. The linked other steps by half as much
/// each time, so its fade takes twice as long.
/// </summary>
public class AP : MonoBehaviour {

    public AP other;
    public bool appear = false;

    void OnMouseDown()
    {
        // A fade still running is stopped, so the new one is the only one to change alpha.
        StopAllCoroutines();
        if (other != null)
            other.StopAllCoroutines();
        if(!appear)
        {
            StartCoroutine(Appear(0.1f));
            if (other != null)
                StartCoroutine(other.Appear(0.05f));
            appear = true;
        }
        else
        {
            StartCoroutine(dAppear(0.1f));
            if (other != null)
                StartCoroutine(other.dAppear(0.05f));
            appear = false;
        }
        // The linked sprite now fades the same way, so its flag follows.
        if (other != null)
            other.appear = appear;
    }

    /// <summary>
    /// Adds add to alpha every 0.01s until it reaches 1, which is ten steps at 0.1. The last step
    /// can overshoot 1.
    /// </summary>
    public IEnumerator Appear(float add)
    {
        while (GetComponent<SpriteRenderer>().color.a < 1)
        {
            Color c = GetComponent<SpriteRenderer>().color;
            c.a += add;
            GetComponent<SpriteRenderer>().color = c;
            yield return new WaitForSeconds(0.01f);
        }
    }

    public IEnumerator dAppear(float add)
    {
        while (GetComponent<SpriteRenderer>().color.a > 0)
        {
            Color c = GetComponent<SpriteRenderer>().color;
            c.a -= add;
            GetComponent<SpriteRenderer>().color = c;
            yield return new WaitForSeconds(0.01f);
        }
    }
}
