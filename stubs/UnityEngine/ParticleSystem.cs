// Stand-in for UnityEngine.ParticleSystem: nothing is drawn; it only knows whether it plays.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float duration = 1f;
		private bool mPlaying;

		public bool isPlaying
		{
			get { return mPlaying; }
		}

		public void Play()
		{
			mPlaying = true;
		}
	}
}
