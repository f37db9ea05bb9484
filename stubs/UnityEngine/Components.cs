// Stand-in for the Unity engine: the built-in components the game's scripts use (sound, animation,
// camera, collider, navigation agent, particle emitter) and the UI controls of UnityEngine.UI.
// Sounds print what a player would hear.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public readonly List<AudioClip> oneShots = new List<AudioClip>();

		public void Play()
		{
			isPlaying = true;
			Engine.Print("sound: " + name + " plays " + clip?.name);
		}

		public void Stop()
		{
			if (isPlaying)
				Engine.Print("sound: " + name + " stops " + clip?.name);
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			oneShots.Add(clip);
			Engine.Print("sound: " + name + " plays once " + clip?.name);
		}
	}

	public class Animation : Behaviour
	{
		// The clip now playing.
		public string playing;

		public bool Play(string animation)
		{
			playing = animation;
			return true;
		}
	}

	public class Camera : Behaviour
	{
	}

	public class Collider : Component
	{
	}

	public class NavMeshAgent : Behaviour
	{
	}

	public class ParticleEmitter : Component
	{
		public float minEmission, maxEmission;
		public int emitted;

		public void Emit()
		{
			emitted += Random.Range((int)minEmission, (int)maxEmission + 1);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Slider : Behaviour
	{
		public float value;
	}

	public class Toggle : Behaviour
	{
		public bool isOn;
	}
}
