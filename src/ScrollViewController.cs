/*
 * Lets a list be dragged vertically and springs it back when it overshoots. Mouse down records
 * where the pointer and list started; while held, Update moves the list by the pointer's
 * world-space travel. After release, a coroutine nudges the list until its top or bottom marker is
 * back inside the window edges, and the list returns to its starting position whenever the window
 * is not active.
 */
using UnityEngine;
using System.Collections;

public class ScrollViewController : MonoBehaviour
{
    public bool mouseDown;
    private float pointerStartY;
    private float listStartY;
    public Transform listTop;
    public Transform listBottom;
    public Transform windowsTop;
    public Transform windowsBottom;
    public GameObject topShadow;
    public WindowController windowController;
    Vector3 startingPosition;
    float speed;

    // Use this for initialization
    void Start()
    {
        startingPosition = transform.position;
    }

    void OnMouseDown()
    {
        pointerStartY = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
        listStartY = transform.position.y;
        mouseDown = true;
    }

    void OnMouseUp()
    {
        mouseDown = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (!windowController.windowActive)
        {
            transform.position = startingPosition;
        }
        if (mouseDown)
        {
            Vector3 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Offset from the grab point, not per frame: a pointer pressed at y 1.0 and now at 1.5
            // moves a list that started at 2.0 to 2.5.
            transform.position = new Vector3(
                transform.position.x,
                listStartY + (mouse.y - pointerStartY),
                transform.position.z);
        }
        else
        {
            // The window top above the list top means the list sits too low, so it is raised; the
            // bottom case lowers it.
            if (windowsTop.position.y > listTop.position.y)
            {
                StartCoroutine(AlignTopList());
            }
            else if (windowsBottom.position.y < listBottom.position.y)
            {
                StartCoroutine(AlignBottomList());
            }
        }
    }

    IEnumerator AlignTopList()
    {
        while (windowsTop.position.y > listTop.position.y)
        {
            // Each step adds Time.deltaTime, so the list moves about one world unit per second
            // whatever the frame rate.
            transform.position = new Vector3(
                transform.position.x,
                transform.position.y + Time.deltaTime,
                transform.position.z);
            yield return new WaitForSeconds(0.01f);
        }
    }

    IEnumerator AlignBottomList()
    {
        while (windowsBottom.position.y < listBottom.position.y)
        {
            transform.position = new Vector3(
                transform.position.x,
                transform.position.y - Time.deltaTime,
                transform.position.z);
            yield return new WaitForSeconds(0.01f);
        }
    }
}
