/*
 * A singleton wraps the ItselfAudio component on the object tagged audio. Playback runs only when
 * Exchange.effectSound, or bgSound for music, equals 1. Listener, mute and clip-loading calls
 * always pass through.
 */
using UnityEngine;

public class AudioManagerScript
{	
	/// <summary>
	/// The static initializer creates the instance, so the audio-tagged object must already exist
	/// when this class is first touched.
	/// </summary>
	private static AudioManagerScript am = new AudioManagerScript ();
	public ItselfAudio mainAudioScript;
	
	private AudioManagerScript ()
	{
		mainAudioScript = GameObject.FindGameObjectWithTag ("audio").GetComponent<ItselfAudio> ();
	}

	public static AudioManagerScript getInstance ()
	{
		return am;
	}
	
	public void playCamera ()
	{
		if (Exchange.effectSound == 1) {
			mainAudioScript.playCamera();
		}
	}
	public void setListener(bool b)
	{
		mainAudioScript.setListener(b);	
	}
	public void playButton ()
	{
		if (Exchange.effectSound == 1) {
			mainAudioScript.playButton ();
		}
	}
	/// <summary>
	/// The string argument is ignored; this plays the same clip as playButton().
	/// </summary>
	public void playButton (string str)
	{
		if (Exchange.effectSound == 1) {
			mainAudioScript.playButton ();
		}
	}
	//随机按钮声音的时候调用play
	public void playOMAButton ()
	{
		if (Exchange.effectSound == 1) {
			mainAudioScript.playOMAButton ();
		}
	}
	//查找按钮随机声音的时候调用play
	public void playFindButton ()
	{
		if (Exchange.effectSound == 1) {
			mainAudioScript.playFindButton ();
		}
	}
	//创地图按钮随机声音的时候调用play
	public void playOMAMapButton ()
	{
		if (Exchange.effectSound == 1) {
			mainAudioScript.playOMAMapButton ();
		}
	}
	
	public void playBG (bool isPlay)
	{
		if (Exchange.bgSound == 1) {
			mainAudioScript.playBG(isPlay);		
		} else {
			// With music switched off, any request, even one to play, stops the background track.
			mainAudioScript.playBG(false);
		}
		
	}
	
	public void playRole1 ()
	{
		if (Exchange.effectSound == 1) {
			mainAudioScript.playRole1 ();
		}
	}
	
	public void playRole2 ()
	{
		if (Exchange.effectSound == 1) {
			mainAudioScript.playRole2 ();
		}
	}
	
	public void setEffectCommon(AssetBundle bundle)
	{
		mainAudioScript.setEffectCommon(bundle);
	}
	
	public void playEffect(int i)
	{
		if (Exchange.effectSound == 1) {
			mainAudioScript.playEffect(i);
		}
	}
	
	public void muteEffect()
	{
		mainAudioScript.muteEffect();
	}
}
