/// <summary>
/// Callback signatures for ads: one takes an on/off banner flag, one takes nothing.
/// </summary>
public delegate void EnableBannerDelegate(bool isEnabled);

public delegate void ShowInterstitialDelegate();
