using UnityEngine;

/// <summary>
/// Integer settings in PlayerPrefs, kept apart from other names' keys by the name given to Init.
/// </summary>
public class SSWPrefs {
	
	private static string prefix = string.Empty;
	
	public static void Init(string name){
		prefix = name + ".";
	}
	
	public static int GetInt(string key, int defaultValue){
		return PlayerPrefs.GetInt(prefix + key, defaultValue);
	}
	
	public static void SetInt(string key, int value){
		PlayerPrefs.SetInt(prefix + key, value);
	}
	
}
