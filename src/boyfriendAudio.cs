/*
 * Drives voice clips, music tracks and mixer effects from numeric fields that other code sets.
 * Update plays a voice clip whenever currentVoClip changes, and switches tracks when nextMusicClip
 * changes.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Audio;

[Serializable]
public class boyfriendAudio : MonoBehaviour
{
	public float currentVoClip;
	public AudioClip[] voClips;
	public float voAudioLevel = 1;
	public AudioSource voAudioSource;
	public float previousVoClip;
	public int currentMusicClip;
	public float nextMusicClip;
	public AudioClip[] music;
	public float musicAudioLevel = 1;
	public AudioSource musicAudioSource;
	public bool paused;
	public AudioMixer musicAudioGroup;
	public BoyFriendGenerator bfGenerator;
	public dateABoyfriend bfDating;
	public bool hiccup;
	public bool hiccuping;
	public bool muted;
	
	public virtual void Awake()
	{
		StartCoroutine(SwitchMusic());
	}
	
	public virtual void Update()
	{
		bool ad = true;
		voAudioSource.volume = voAudioLevel;
		musicAudioSource.volume = musicAudioLevel;
		if (hiccup == ad && !hiccuping) {
			hiccuping = true;
			StartCoroutine(Hiccup());
		}
		// The float index is truncated, so a value of 2.7 selects clip 2.
		voAudioSource.clip = voClips[(int)currentVoClip];
		if (currentVoClip != previousVoClip) {
			voAudioSource.Play();
			previousVoClip = currentVoClip;
		}
		if (nextMusicClip != currentMusicClip) {
			// currentMusicClip is updated before the coroutine's 0.1 s wait ends, so SwitchMusic
			// plays the new track.
			StartCoroutine(SwitchMusic());
			currentMusicClip = (int)nextMusicClip;
		}
	}
	
	/// <summary>
	/// Lowering the exposed low-pass cutoff to 1100 Hz muffles the music; Unpause raises it to
	/// 22000 Hz.
	/// </summary>
	public virtual void Pause() => musicAudioGroup.SetFloat("LowPass", 1100);
	
	public virtual void Unpause() => musicAudioGroup.SetFloat("LowPass", 22000);
	
	public virtual void Mute()
	{
		bool ad = true;
		// The flag is flipped after the mixer is set: muted true restores 0 dB, and false drops
		// the volume to -80 dB.
		if (muted == ad) musicAudioGroup.SetFloat("VolumeMain", 0);
		if (!muted) musicAudioGroup.SetFloat("VolumeMain", -80);
		muted = !muted;
	}
	
	public virtual IEnumerator Hiccup()
	{
		Debug.Log("HELLO");
		// This selects voice clip 5, so voClips needs at least six entries.
		currentVoClip = 5;
		voAudioLevel = 1;
		yield return new WaitForSeconds(1.2f);
		voAudioLevel = 1;
		hiccuping = false;
	}
	
	public virtual IEnumerator SwitchMusic()
	{
		yield return new WaitForSeconds(0.1f);
		musicAudioSource.clip = music[currentMusicClip];
		musicAudioSource.Play();
	}

}
