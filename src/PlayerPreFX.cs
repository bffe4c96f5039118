using UnityEngine;

/// <summary>
/// Keeps a bool in PlayerPrefs as the int 1 or 0.
/// </summary>
public class PlayerPreFX {

	public static bool GetBool(string key)
	{
		return PlayerPrefs.GetInt(key) == 1;
	}

	public static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}
}
