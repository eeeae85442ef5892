using UnityEngine;
using System.Collections.Generic;

namespace SyreVik.Util
{
	/// <summary>
	/// One-shot timers counted in Update; they stop with the object that holds them.
	/// </summary>
	public class AlarmTimer : MonoBehaviour
	{
		public delegate void EventCallback();

		private class Alarm
		{
			public float RemainTime;
			public EventCallback Callback;
		}

		private List<Alarm> mAlarms = new List<Alarm>();

		public static AlarmTimer GetTimer(GameObject target)
		{
			AlarmTimer timer = target.GetComponent<AlarmTimer>();
			if (timer == null)
				timer = target.AddComponent<AlarmTimer>();
			return timer;
		}

		public void StartTimer(float seconds, EventCallback callback)
		{
			Alarm alarm = new Alarm();
			alarm.RemainTime = seconds;
			alarm.Callback = callback;
			mAlarms.Add(alarm);
		}

		#region MonoBehaviour method

		void Update()
		{
			List<Alarm> dueAlarms = new List<Alarm>();
			foreach (Alarm alarm in mAlarms)
			{
				alarm.RemainTime -= Time.deltaTime;
				if (alarm.RemainTime <= 0f)
					dueAlarms.Add(alarm);
			}

			// Due alarms leave the list before any callback runs, so a callback may start another.
			mAlarms.RemoveAll(dueAlarms.Contains);
			foreach (Alarm alarm in dueAlarms)
				alarm.Callback();
		}

		#endregion
	}
}
