using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base class for all the scenes
/// </summary>
public abstract class BaseScene : MonoBehaviour {

	protected List<AudioSource> soundClips = new List<AudioSource> ();

	protected AudioSource musicClip;


	/// <summary>
	/// Called when back button is pressed (Android/PC keyboard)
	/// </summary>
	public abstract void onBackButtonPressed();


	private void Update()
	{
		// Escape is the Android back key too.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			onBackButtonPressed ();
		}

		onUpdate ();
	}

	private void Start()
	{
		// Subclasses must fill musicClip and soundClips before Start, or they stay unmuted.
		muteAudioIfNeeded ();
		onStart ();
	}

	/// <summary>
	/// Called after scene is loaded and before first update
	/// </summary>
	public abstract void onStart();

	/// <summary>
	/// Called every frame
	/// </summary>
	public abstract void onUpdate();

	private void muteAudioIfNeeded()
	{
		GameManager gameManager = GameManager.getInstance;
		if (!gameManager.SETTING_MUSIC_ENABLED) {
			if (musicClip != null) {
				musicClip.mute = true;
			}
		}
		if (!gameManager.SETTING_SOUND_ENABLED) {
			foreach (AudioSource source in soundClips) {
				source.mute = true;
			}
		}
	}
}
