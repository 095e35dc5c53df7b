/*
 * Keeps each object's AudioSource muted while GameData.isEffectPaused is set. Instances join a
 * shared static list in Awake and leave it in OnDestroy, so ResumeCheck can reapply the flag to
 * every live one.
 */
using UnityEngine;
using System.Collections.Generic;


public class IsEnableAudio : MonoBehaviour {
	static List<IsEnableAudio> enableAudios = new List<IsEnableAudio> ();
	void OnEnable ()
	{
		Check ();
	}

	public static void ResumeCheck ()
	{
		for (int i = 0; i < enableAudios.Count; i++) {
			if (enableAudios[i]!=null)
			{
				enableAudios[i].Check();
			}
		}
	}

	public void Check()
	{
		if (GameData.isEffectPaused)
		{
			audio.mute = true;
		}
		else
		{
			audio.mute = false;
		}
	}

	void Awake ()
	{
		enableAudios.Add (this);
	}

	void OnDestroy ()
	{
		enableAudios.Remove (this);
	}
	    
}
