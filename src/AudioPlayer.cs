/*
 * Plays named sound effects through a static call: Awake groups the inspector's Effect entries by
 * name into a shared table and shares the sources array, and PlayEffect, usable only after Awake,
 * plays a random clip for the name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Effect
{
	public string Name;
	public AudioClip Clip;
}

public class AudioPlayer : MonoBehaviour 
{
	public AudioSource[] Sources;
	public List<Effect> Effects;

	public bool DisableInEditor = true;

	static Dictionary<string, List<AudioClip>> effects;
	static int lastChannel;

	static AudioSource[] sources = null;

	void Awake ()
	{
		effects = new Dictionary<string, List<AudioClip>> ();

		foreach (var effect in Effects) {
			// Entries that share a name form one list, so PlayEffect picks among them at random.
			if(!effects.ContainsKey(effect.Name))
			{
				effects[effect.Name] = new List<AudioClip>();
			}
			effects[effect.Name].Add(effect.Clip);
		}

		sources = Sources;
	}

	public static void PlayEffect (string name)
	{
		if (effects.ContainsKey (name)) 
		{
			// Sources are used in rotation; the index wraps to zero after the last one.
			sources[lastChannel++].PlayOneShot(effects[name][UnityEngine.Random.Range(0, effects[name].Count)]);
			if(lastChannel >= sources.Length)
			{
				lastChannel = 0;
			}
		}
		else 
		{
			Debug.Log("No effect with name "+name+" found!");
		}
	}
}
