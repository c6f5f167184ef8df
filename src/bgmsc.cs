/*
 * Plays clip once when the object starts, at volume scale 30, on the AudioSource that
 * RequireComponent adds if one is missing.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class bgmsc : MonoBehaviour {
	
	public AudioClip clip;
	
	private AudioSource source;
	
	
	void Start () {
		source = GetComponent<AudioSource>();
		
		source.PlayOneShot(clip,30.0f);
		
		
	}
}
