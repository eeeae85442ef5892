// Stand-in for UnityEngine.Animator: no animation; SetTrigger sends, one a frame on the frames after it,
// the animation events that Events lists for the trigger ("atk:OnAttack,OnAttackEnd;hit:OnHit").
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public string Events = string.Empty;
		private Queue<string> mPendingEvents = new Queue<string>();

		public void SetTrigger(string name)
		{
			foreach (string entry in Events.Split(';'))
			{
				string[] parts = entry.Split(':');
				if (parts.Length == 2 && parts[0] == name)
				{
					foreach (string message in parts[1].Split(','))
						mPendingEvents.Enqueue(message);
				}
			}
		}

		private void Update()
		{
			if (mPendingEvents.Count > 0)
				gameObject.SendMessage(mPendingEvents.Dequeue(), null, SendMessageOptions.DontRequireReceiver);
		}
	}
}
