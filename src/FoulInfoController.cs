/*
 * Shows a foul notice. The text is chosen from the foul type, and the message box fades in and is
 * hidden three seconds later by a coroutine.
 */
using System.Collections;
using UnityEngine;

public class FoulInfoController : MonoBehaviour
{
    public FadeEffectScript foulMessageBoxFadeEffectScript;
    public TextMesh foulText;

	public void ShowFoulInfo(FoulType foulType)
    {
        // A foul type with no case here leaves the previous text in place.
        switch (foulType)
        {
            case FoulType.WhiteBallDocked:
                foulText.text = "Foul: You have potted the white ball.";
                break;
            case FoulType.WhiteBallHitNothing:
                foulText.text = "Foul: You need to hit at least one ball";
                break;
            case FoulType.WhiteBallHitOpponentBallType:
                foulText.text = "Foul: You have hit the wrong ball";
                break;
        }

        // An earlier notice's timer is cancelled, so a second foul stays its full 3 seconds.
        StopAllCoroutines();
        StartCoroutine(ShowFoul());
    }

    IEnumerator ShowFoul()
    {
        foulMessageBoxFadeEffectScript.Show();
        
        // Hide runs only if a newer ShowFoulInfo call has not stopped this coroutine first.
        yield return new WaitForSeconds(3);
        foulMessageBoxFadeEffectScript.Hide();
    }
}
