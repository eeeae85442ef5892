// Stand-in for UnityEngine.AudioSource: keeps its state, and writes each clip it starts to the log.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;
		[SerializeField]
		private float mVolume = 1f;
		public float pitch = 1f;
		private bool mPlaying;

		/// <summary>
		/// Kept between 0 and 1, as the engine does.
		/// </summary>
		public float volume
		{
			get { return mVolume; }
			set { mVolume = Mathf.Clamp01(value); }
		}

		public bool isPlaying
		{
			get { return mPlaying; }
		}

		public void Play()
		{
			mPlaying = true;
			LogClip(clip);
		}

		public void Stop()
		{
			mPlaying = false;
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			LogClip(oneShot);
		}

		private void LogClip(AudioClip played)
		{
			Debug.Log("sound: " + (played == null ? "(no clip)" : played.name) + (mute ? " (muted)" : ""));
		}
	}
}
