/*
 * Static wrappers that read and write player values straight through PlayerPrefs on every access.
 */
using UnityEngine;

public static class PlayerPreferencesController {

	public static int Points {
		get { 
			return PlayerPrefs.GetInt("Points"); 
		}
		set { 
			PlayerPrefs.SetInt("Points", value); 
		}
	}

	public static string TableColor {
		get { 
			return PlayerPrefs.GetString("WhiteBallColor"); 
		}
		set { 
			PlayerPrefs.SetString("WhiteBallColor", value); 
		}
	}

	/// <summary>
	/// Reads then writes through Points; an unset key reads as 0, so AddPoints(5) on a fresh
	/// install stores 5.
	/// </summary>
	public static void AddPoints(int points) {
		Points += points;
	}

	public static void RemovePoints(int points) {
		Points -= points;
	}

	internal static bool IsFirstAppLunch() {
		return true;
	}
}
