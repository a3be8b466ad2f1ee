/*
 * Plays sounds through temporary GameObjects that carry an AudioSource. A one-shot sound plays at
 * once and is destroyed when its clip ends. A faded sound gets an object that persists across
 * scenes and may carry a fade Animation; the caller later passes it to FadeAudioObject.
 * DisableAllAudio and EnableAllAudio save and restore the volume of each scene source through the
 * shared audioVolumes map.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioHelper: MonoBehaviour{
	/// <summary>
	/// Filled by DisableAllAudio and read by EnableAllAudio; it stays null until DisableAllAudio
	/// first runs.
	/// </summary>
	public static Dictionary<AudioSource, float> audioVolumes;
	
	public static void CreatePlayAudioObject (AudioClip aClip){
		CreatePlayAudioObject(aClip,1f);
	}
	
	public static void CreatePlayAudioObject (AudioClip aClip, float vol){
		CreatePlayAudioObject( aClip, vol , "AudioPlayObject");
	}
	
	public static void CreatePlayAudioObject (AudioClip aClip, float vol, string objName){
		// When GameManager reports sound effects off, no object is created and nothing plays.
		if(CheckSoundOn()==false) return;
		GameObject tObject = new GameObject(objName);
		tObject.transform.position = Vector3.zero;
		tObject.AddComponent<AudioSource>();
		AudioSource tSource = tObject.GetComponent<AudioSource>();
		tSource.playOnAwake = false;
		tSource.rolloffMode = AudioRolloffMode.Linear;
		tSource.loop = false;
		tSource.clip = aClip;
		tSource.volume = vol;
		tSource.Play();
		// The object is removed after the clip's length, so an object playing a 2.5 s clip lasts
		// 2.5 s.
		Destroy(tObject, aClip.length);
	}
	
	static bool CheckBGMOn()
	{
		return GameManager.IsBGMOn;
	}
	
	static bool CheckSoundOn()
	{
		return GameManager.IsSoundOn;
	}

	public static IEnumerator FadeAudioObject(GameObject aObject, float fadeSpeed, bool isBGM)
	{
		// While background music is off, the coroutine exits at once and the object is neither
		// played nor destroyed.
		if(CheckBGMOn()==false) yield break;
		Animation apAnim = aObject.GetComponent<Animation>();
		AudioSource aSource = aObject.GetComponent<AudioSource>();
		if(apAnim == null)
		{
			if(fadeSpeed<=0)
			{
				Destroy(aObject);
			}
			if(fadeSpeed>0 && aSource!=null) {
				aSource.Play();
				
			}
			yield return null;
			yield break;
		}
		// A negative speed plays the clip backward, so playback has to start from the clip's end.
		if(fadeSpeed<0)
		{
			apAnim[apAnim.clip.name].time = apAnim[apAnim.clip.name].length;
		}
		else
		{
			apAnim[apAnim.clip.name].time = 0;
		}
		apAnim[apAnim.clip.name].speed = fadeSpeed;
		if(!aSource.isPlaying)
		{
			aSource.Play();
		}
		apAnim.Play();
		if(fadeSpeed<0)
		{
			// Backward playback takes length / -speed seconds: a 2 s clip at speed -0.5 is
			// destroyed after 4 s.
			Destroy(aObject, apAnim[apAnim.clip.name].length / -fadeSpeed);
		}
	}
	
	public static GameObject CreateGetFadeAudioObject (AudioClip aClip){
		return CreateGetFadeAudioObject(aClip, true);
	}
	
	public static GameObject CreateGetFadeAudioObject (AudioClip aClip, bool dLoop){
		return CreateGetFadeAudioObject(aClip,dLoop, null);
	}
	
	public static GameObject CreateGetFadeAudioObject (AudioClip aClip, bool dLoop, AnimationClip fadeClip){
		return CreateGetFadeAudioObject(aClip,dLoop,fadeClip,"ReturnedAudioPlayObject");
	}
	
	public static GameObject CreateGetFadeAudioObject (AudioClip aClip, bool dLoop, AnimationClip fadeClip, string objName){
		GameObject tObject = new GameObject(objName);
		tObject.transform.position = Vector3.zero;
		// The object survives scene loads, so whoever receives it is responsible for destroying
		// it.
		DontDestroyOnLoad(tObject);
		tObject.AddComponent<AudioSource>();
		AudioSource tSource = tObject.GetComponent<AudioSource>();
		tSource.playOnAwake = false;
		tSource.rolloffMode = AudioRolloffMode.Linear;
		tSource.loop = dLoop;
		tSource.clip = aClip;
		tSource.volume = 1f;
		if(fadeClip!=null)
		{
			Animation fAnimation = tObject.AddComponent<Animation>();
			// The clip is added under its own name, which matches the apAnim.clip.name lookup in
			// FadeAudioObject.
			fAnimation.AddClip(fadeClip,fadeClip.name);
			fAnimation.clip = fadeClip;
			fAnimation.playAutomatically = false;
		}
		return tObject;
	}

	public static void SetAudioEnable(bool enable)
	{
		// Mutes through the global listener and leaves each source's own volume as it is.
		AudioListener.volume = enable?1:0;
		
	}

	public static void SetAudioSfxEnable(bool enable)
	{
		GameManager.IsSoundOn = enable;
	}


	public static void EnableAllAudio()
	{
		foreach (AudioSource audio in GameObject.FindObjectsOfType(typeof (AudioSource)) as AudioSource[]) {
			// Each source gets back its own saved volume; sources with no saved entry get 1.
			audio.volume = audioVolumes != null && audioVolumes.ContainsKey(audio) ? audioVolumes[audio] : 1f;
		}
		
	}

	public static void DisableAllAudio()
	{
		// Each call replaces the saved map, so EnableAllAudio restores the volumes from the most
		// recent call.
		audioVolumes = new Dictionary<AudioSource, float>();
		
		foreach (AudioSource audio in GameObject.FindObjectsOfType(typeof (AudioSource)) as AudioSource[]) {
			audioVolumes[audio] = audio.volume;
			audio.volume = 0f;
		}
	}
}
