using UnityEngine;

/// <summary>
/// Plays the game's sound effects through the AudioSource beside it.
/// </summary>
public class EffectMusicController : MonoBehaviour {
	
	public static EffectMusicController Instance;
	
	private AudioSource source;
	
	void Awake(){
		Instance = this;
		source = GetComponent<AudioSource>();
	}
	
	public void Play(AudioClip clip){
		source.PlayOneShot(clip);
	}
	
}
