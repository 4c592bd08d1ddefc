/*
 * Counts registered actions and raises OnShowInterstitial when the count reaches
 * actionsBeforeShowing, while RiseEnableButton separately passes a flag to OnBannerEnabled
 * subscribers. DontDestroyOnLoad keeps the object alive across scene loads, so the count carries
 * over between scenes.
 */
using UnityEngine;

public class InterstitialHandler : MonoBehaviour {
	public GUIText debugInfo;
	public event EnableBannerDelegate OnBannerEnabled;
	public ShowInterstitialDelegate OnShowInterstitial;
	public int actionsBeforeShowing;

	private int actionsRegisteredCounter = 0;

	// Use this for initialization
	public void Start () {
		//Keeps the object alive when the scene changes
		DontDestroyOnLoad(gameObject);

		if(debugInfo!=null){
			debugInfo.text = "Reset Counter on start";
		}
		actionsRegisteredCounter = 0;
	}

	public void IncreaseActionsCounter(){
		if(debugInfo!=null){
			debugInfo.text = "Increase actions";
		}

		actionsRegisteredCounter++;
		// This needs an exact match, so with 3 only the third call fires. The counter is never
		// reset after that, and a value of 0 or less never fires.
		if(actionsRegisteredCounter == actionsBeforeShowing){
			RiseShowInterstitialEvent();
			if(debugInfo!=null){
				debugInfo.text = "Interstitial to be Shown";
			}
		}
	}

	public void RiseEnableButton(bool isEnabled){
		if(OnBannerEnabled!=null){
			OnBannerEnabled(isEnabled);
		}
	}

	public void RiseShowInterstitialEvent(){
		if(OnShowInterstitial!=null){
			if(debugInfo!=null){
				debugInfo.text = "Show Interstitial Event Called";
			}
			OnShowInterstitial();
		}
	}
}
