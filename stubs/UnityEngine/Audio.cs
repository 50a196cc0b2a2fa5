// Stand-in for the Unity engine: audio. Nothing is heard; an AudioSource keeps clip, volume and
// play/pause state, which the Player prints.
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	// A blank placeholder clip (Assets.Clip), one second long unless set otherwise.
	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		internal float time;
		float vol = 1f;
		bool playing, paused;

		public float volume { get { return vol; } set { vol = Mathf.Clamp01(value); } }
		public bool isPlaying { get { return playing; } }

		// As in Unity 3, Play after Pause resumes; otherwise it starts the clip from the beginning.
		public void Play()
		{
			if (clip == null) return;
			if (!paused) time = 0;
			playing = true;
			paused = false;
		}

		public void Pause()
		{
			if (!playing) return;
			playing = false;
			paused = true;
		}

		public void Stop()
		{
			playing = false;
			paused = false;
			time = 0;
		}

		internal void Advance(float dt)
		{
			if (!playing) return;
			time += dt;
			if (clip != null && time >= clip.length)
			{
				if (loop) time -= clip.length;
				else Stop();
			}
		}

		internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
		{
			base.CopyFrom(src, map);
			AudioSource s = (AudioSource)src;
			clip = s.clip; loop = s.loop; vol = s.vol;
		}
	}
}
