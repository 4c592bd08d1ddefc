using UnityEngine;
using System.Collections;

/// <summary>
/// Class controlsl power stick that influences power of the shot
/// </summary>
public class PowerStickController : MonoBehaviour
{

    #region Assets variables

    /// <summary>
    /// Main stick object
    /// </summary>
    public Transform stick;

    /// <summary>
    /// Real object that user sees on bar at left side screen
    /// </summary>
    public Transform realStickSprite;

    #endregion

    #region Boolean indicators

    /// <summary>
    /// Determines whether stick is lockee (during shoot)
    /// </summary>
    public bool locked;

    /// <summary>
    /// Determines whether stick is on (user put fingher on it)
    /// </summary>
    public bool on;

    #endregion

    /// <summary>
    /// Power of the shot
    /// </summary>
    public float shootPower;

    /// <summary>
    /// real stick sprite position
    /// </summary>
    public Vector3 stickPosition;
    public Vector3 stickPosition2;

    /// <summary>
    /// stick position
    /// </summary>
    private Vector3 startPosition;

    void Start()
    {
        // These are the rest positions that the reset in UpdatePosition returns to.
        stickPosition2 = realStickSprite.localPosition;
        startPosition = stick.position;
    }

    private void OnMouseDown()
    {
        Game.SoundController.PlaySound(Game.SoundController.clickAudioClip);
        UpdatePosition();
        stickPosition = realStickSprite.localPosition;
        on = true;    
    }

    private void OnMouseUp()
    {
        // A finger that slid off has already let the stick go in OnMouseExit.
        if (on)
            StartCoroutine(GoBackToStartPosition());
        on = false;
       
    }

    private void OnMouseExit()
    {
        if (on)
            StartCoroutine(GoBackToStartPosition());
        on = false;
    }

    /// <summary>
    /// Resets the stick when master changes, since the turn has just passed and a drag in progress
    /// must not carry over.
    /// </summary>
    void OnMasterClientSwitched()
    {
        on = false;
        stick.position = startPosition;
        realStickSprite.localPosition = stickPosition2;
        
    }

    public void UpdatePosition()
    {
        stick.position = startPosition;
        realStickSprite.localPosition = stickPosition2;
    }

    void Update()
    {
        if (on)
        {
            Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Follows the pointer on x only, offset by 5.8 world units, so the grab point sits off
            // the stick's origin.
            stick.position = new Vector3(mousePosition.x-5.8f, stick.position.y, stick.position.z);
            // The bar sprite moves 1/15 of the stick's pull: a pull of 3 units shifts it 0.2.
            realStickSprite.localPosition = new Vector3(stickPosition.x + (startPosition.x - stick.position.x) / 15.0f, realStickSprite.localPosition.y, realStickSprite.localPosition.z);
        }     
    }
 
    IEnumerator GoBackToStartPosition()
    {
        
        locked = true;
        // Power is how far the stick was pulled back; a pull of 2 gives 2 here and 2.8 when sent
        // to Shoot.
        shootPower = startPosition.x - stick.position.x;
        // A stick not pulled back (power 0 or less) skips the loop and still calls Shoot.
        while (stick.position.x < startPosition.x)
        {
            realStickSprite.Translate(shootPower/30.0f, 0, 0);
            // Each step moves the stick a tenth of the pull, so it returns in about ten steps,
            // every 0.01 s.
            stick.transform.Translate(shootPower/10.0f, 0, 0);
            yield return new WaitForSeconds(0.01f);
        }
        stick.position = startPosition;
        realStickSprite.localPosition = stickPosition;
        Game.GameController.Shoot(shootPower*1.4f);
        locked = false;
    }
}
