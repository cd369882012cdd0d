/*
 * Holds the game's audio clips and sources and survives scene loads. One-shot sounds each get a
 * fresh AudioSource that is removed after the clip's length, so they can overlap. Numbered effects
 * share m_AudioEffect, so starting one cuts off the last, and background music uses m_AudioBG.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class ItselfAudio : MonoBehaviour
{
	public AudioSource m_AudioEffect;
	//这个缓存游戏中的所有音效喔
	public AudioSource m_AudioBG;//这个缓存背景音乐
	public AudioClip acButton;
	public AudioClip acCamera;

	public AudioClip acRole1;
	public AudioClip acRole2;
	
	public AudioClip[] effects;
	public AudioClip acOmaButton;
	public AudioClip acFindButton;
	public AudioClip acOmaMapButton;
	
	
	void Start ()
	{
	}
	
	void Update ()
	{
	}
	
	void Awake ()
	{
		// Prevent destruction on level load
		DontDestroyOnLoad (gameObject);
	}
	
	public void setListener(bool b)
	{
		gameObject.GetComponent<AudioListener>().enabled =b;
	}
	
	public void playBG (bool b)
	{
		if (b) {
			// Music that is already playing is left alone rather than restarted.
			if (m_AudioBG.isPlaying) {
			} else {
				m_AudioBG.Play ();
			}
		}
		else {
			m_AudioBG.Stop();
		}
	}
	
	public void playButton ()
	{
		AudioSource au = gameObject.AddComponent<AudioSource> ();
		au.clip = acButton;
		au.Play ();
		StartCoroutine (waitToDestroy (au));
	}
	//按钮随机声音
	public void playOMAButton ()
	{
		AudioSource au = gameObject.AddComponent<AudioSource> ();
		au.clip = acOmaButton;
		// A reverb-zone mix of zero keeps these button sounds out of any reverb zone.
		au.reverbZoneMix=0;
		au.Play ();
		StartCoroutine (waitToDestroy (au));
	}
	//查找按钮随机声音
	public void playFindButton ()
	{
		AudioSource au = gameObject.AddComponent<AudioSource> ();
		au.clip = acFindButton;
		au.reverbZoneMix=0;
		au.Play ();
		StartCoroutine (waitToDestroy (au));
	}
	//查找地图随机声音
	public void playOMAMapButton ()
	{
		AudioSource au = gameObject.AddComponent<AudioSource> ();
		au.clip = acOmaMapButton;
		au.reverbZoneMix=0;
		au.Play ();
		StartCoroutine (waitToDestroy (au));
	}

	public void playCamera ()
	{
		AudioSource au = gameObject.AddComponent<AudioSource> ();
		au.clip = acCamera;
		au.Play ();
		StartCoroutine (waitToDestroy (au));
	}
	public void playRole1 ()
	{
		AudioSource au = gameObject.AddComponent<AudioSource> ();
		au.clip = acRole1;
		au.Play ();
		StartCoroutine (waitToDestroy (au));
	}

	public void playRole2 ()
	{
		AudioSource au = gameObject.AddComponent<AudioSource> ();
		au.clip = acRole2;
		au.Play ();
		StartCoroutine (waitToDestroy (au));
	}
	
	public void playEffect(int i)
	{
		m_AudioEffect.Stop();
		m_AudioEffect.clip = null;
		// Effect numbers are 1-based, so playEffect(1) plays effects[0].
		m_AudioEffect.clip = effects[i-1];
		m_AudioEffect.Play();
	}
	
	public void muteEffect()
	{
		m_AudioEffect.Stop();
		m_AudioEffect.clip = null;
	}
	
	public void setEffectCommon(AssetBundle bundle)
	{
		// Loads only the asset named "1" into effects[0], so effects must already have at least
		// one slot.
		for(int i = 1; i <= 1 ;i ++)
		{
			effects[i-1] = bundle.LoadAsset(i.ToString()) as AudioClip;
		}
	}
	
	private IEnumerator waitToDestroy ( AudioSource au )
	{
		// Waits the clip's full length before removing the temporary source, so the clip must be
		// set before this runs.
		yield return new WaitForSeconds (au.clip.length);
		Destroy (au);
	}
}
