// Stand-in for UnityEngine.Behaviour: a component that can be enabled and disabled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		[SerializeField]
		private bool mEnabled = true;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (value == mEnabled)
					return;
				mEnabled = value;
				if (!mAwoken || !gameObject.IsLive)
					return;
				if (value)
					OnLive();
				else
					OnNotLive();
			}
		}

		internal override bool IsEnabled
		{
			get { return mEnabled; }
		}
	}
}
