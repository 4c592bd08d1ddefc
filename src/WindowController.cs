/*
 * Animates one panel's horizontal scale between three widths: 0 when closed, menuSize for the menu
 * and windowSize for a window. Each show or hide starts a coroutine that steps localScale.x about
 * every 0.01 s and, when growing or shrinking to menuSize, clamps to the target at the end; y and
 * z are forced to 1. Window transitions also swap the current screen's background between its
 * plain and blurred image and fade the screen, and hiding the menu while a window is open first
 * closes that window through WindowsController.
 */
using UnityEngine;
using System.Collections;

public class WindowController : MonoBehaviour 
{
    public float menuSize;
    public float windowSize;
    public bool menuActive;
    public bool windowActive;

    public void ShowMenu()
    {
        menuActive = true;
        StartCoroutine(ShowMenuCoroutine());
    }

    public void HideMenu()
    {
        menuActive = false;
        StartCoroutine(HideMenuCoroutine());
    }

    public void ShowWindow()
    {
        Game.SoundController.PlaySound(Game.SoundController.windowOpenSound);
        // Marks the menu open; the window's own growth passes the menu size, so only one
        // coroutine sets the x scale.
        menuActive = true;
        StartCoroutine(ShowWindowCoroutine());
    }

    public void HideWindow()
    {
        Game.SoundController.PlaySound(Game.SoundController.windowOpenSound);
        StartCoroutine(HideWindowCoroutine());
    }

    /// <summary>
    /// Grows 0.01 per step, so reaching a menuSize of 0.3 from 0 takes about 30 steps; the final
    /// assignment removes overshoot.
    /// </summary>
    IEnumerator ShowMenuCoroutine()
    {
        while (transform.localScale.x < menuSize)
        {
            transform.localScale = new Vector3(
                transform.localScale.x + 0.01f,
                1f,
                1f);
            yield return new WaitForSeconds(0.01f);
        }
        transform.localScale = new Vector3(
                menuSize,
                1f,
                1f);
    }

    IEnumerator HideMenuCoroutine()
    {
        // While windowActive stays true, until HideWindowCoroutine clears it, the menu shrinks ten
        // times faster: 0.1 per step instead of 0.01.
        if (windowActive)
        {
            Game.WindowsController.HideWindow();
        }
        if(Application.loadedLevelName != "GAME")
        {
            Game.MenuController.BackGroundImage.sprite = Game.MenuController.currenScreen.GetComponent<BackGroundImage>().Image;
        }
        // No clamp follows, so the scale can end slightly below 0.
        while (transform.localScale.x > 0f)
        {
            transform.localScale = new Vector3(
                transform.localScale.x - (windowActive ? 0.1f : 0.01f),
                1f,
                1f);
            yield return new WaitForSeconds(0.01f);
        }
    }

    IEnumerator ShowWindowCoroutine()
    {
        Game.MenuController.BackGroundImage.sprite = Game.MenuController.currenScreen.GetComponent<BackGroundImage>().BluredImage;
        Game.MenuController.currenScreen.GetComponent<FadeEffectScript>().Hide();
        while (transform.localScale.x < windowSize)
        {
            transform.localScale = new Vector3(
                transform.localScale.x + 0.1f,
                1f,
                1f);
            yield return new WaitForSeconds(0.01f);
        }
        transform.localScale = new Vector3(
                windowSize,
                1f,
                1f);
        // Set only after the grow finishes, so a HideMenu during the grow shrinks at the slow
        // rate.
        windowActive = true;
    }

    IEnumerator HideWindowCoroutine()
    {
        Game.MenuController.BackGroundImage.sprite = Game.MenuController.currenScreen.GetComponent<BackGroundImage>().Image;
        Game.MenuController.currenScreen.GetComponent<FadeEffectScript>().Show();
        while (transform.localScale.x > menuSize)
        {
            transform.localScale = new Vector3(
                transform.localScale.x - 0.1f,
                1f,
                1f);
            yield return new WaitForSeconds(0.01f);
        }
        transform.localScale = new Vector3(
                menuSize,
                1f,
                1f);
        windowActive = false;
    }
}
