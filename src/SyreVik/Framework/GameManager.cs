/*
 * A single persistent GameManager object holds a list of framework components and an event hub.
 * Instance creates that object on first use unless the application is quitting, and Awake destroys
 * any second copy. Receivers register one callback per event. SendMessage queues a delivery that
 * LateUpdate runs, while SendMessageImmediately calls the callbacks at once. Escape presses become
 * a queued back-button event.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace SyreVik.Framework
{
	public class GameManager : MonoBehaviour
	{
		public delegate void EventCallback(object data);
		
		public static bool IsQuit = false;
		
		private class Message
		{
			public Message(GameEvent gameEvent, Dictionary<MonoBehaviour, EventCallback> callbacks, object data)
			{
				ReceivedEvent = gameEvent;
				Callbacks = callbacks;
				Data = data;
			}
			
			public GameEvent ReceivedEvent { get; private set; }
			public Dictionary<MonoBehaviour, EventCallback> Callbacks { get; private set; }
			public object Data { get; private set; }
		}
		
		private List<GameFramework> mFrameworks = new List<GameFramework>();
		private static GameManager sInstance = null;
		public static GameManager Instance
		{
		    get
		    {
				// After OnApplicationQuit sets IsQuit, no new object is made, so Instance can
				// return null during shutdown.
				if ((sInstance == null) && (!IsQuit))
				{
					GameObject obj = new GameObject("GameManager");
					sInstance = obj.AddComponent<GameManager>();
				}
				return sInstance;
		    }
		}
		
		void Awake()
		{
			// A copy that wakes after the singleton exists destroys its whole GameObject.
			if(sInstance != null && sInstance != this)
			{
				UnityEngine.Object.Destroy(this.gameObject);
			    return;
			}
			
			sInstance = this;

			DontDestroyOnLoad(gameObject);
			
			// Init Random Seed
			UnityEngine.Random.seed = UnityEngine.Random.Range(0, int.MaxValue);
		}
		
		void OnApplicationQuit()
		{
			IsQuit = true;
		}
		
		void Update()
		{
			if(Input.GetKeyDown(KeyCode.Escape))
				SendMessage(GameEvent.ANDROID_BACK_BUTTON_PRESSED);
		}
		
		public static T GetFramework<T>() where T : GameFramework
		{
			// Matches the exact runtime type, so a subclass of T is not found and a new T is added
			// instead.
			foreach(GameFramework fw in Instance.mFrameworks)
			{
				if(fw.GetType().Equals(typeof(T)))
				{
					return (T)fw;
				}
			}
			
			Debug.Log("Framework not found: " + typeof(T));
			return Instance.AddFramework<T>();
		}
		
		public T AddFramework<T>() where T : GameFramework
		{
			foreach(GameFramework fw in mFrameworks)
			{
				if(fw.GetType().Equals(typeof(T)))
				{
					Debug.LogWarning("Framework has already been added: " + typeof(T));
					return (T)fw;
				}
			}
			
			GameObject obj = new GameObject();
			obj.transform.parent = this.transform;
			GameFramework framework = obj.AddComponent<T>();
			mFrameworks.Add(framework);
			obj.name = mFrameworks[mFrameworks.Count - 1].GetType().ToString();
			return (T)framework;
		}
		
		/// <summary>
		/// Maps event to receiver to callback. Keying by receiver allows one callback per receiver
		/// and event, and registering again replaces the earlier one with a warning.
		/// </summary>
		private Dictionary<GameEvent, Dictionary<MonoBehaviour, EventCallback>> mEventCallbacks
			 = new Dictionary<GameEvent, Dictionary<MonoBehaviour, EventCallback>>();
		
		public void RegisterEvent(GameEvent gameEvent, MonoBehaviour receiver, EventCallback callback)
		{
			Dictionary<MonoBehaviour, EventCallback> callbacks = null;
			if(mEventCallbacks.TryGetValue(gameEvent, out callbacks))
			{
				if(callbacks.ContainsKey(receiver))
				{
					Debug.LogWarning("Callback registration duplicated (" + receiver.name + ":" + gameEvent + ")");
				}
				
				callbacks[receiver] = callback;
			}
			else
			{
				callbacks = new Dictionary<MonoBehaviour, EventCallback>();
				callbacks[receiver] = callback;
				mEventCallbacks[gameEvent] = callbacks;
			}
		}
		
		public void UnRegisterEvent(GameEvent gameEvent, MonoBehaviour receiver)
		{
			if(mEventCallbacks.ContainsKey(gameEvent))
			{
				mEventCallbacks[gameEvent].Remove(receiver);
			}
		}
		
		public void SendMessage(GameEvent gameEvent)
		{
			SendMessage(gameEvent, null);
		}
		
		public void SendMessage(GameEvent gameEvent, object data)
		{
			Dictionary<MonoBehaviour, EventCallback> callbacks = null;
			// Only events with a callback table at send time are queued. The message holds that
			// live table, so receivers added or removed before LateUpdate change who is called.
			if(mEventCallbacks.TryGetValue(gameEvent, out callbacks))
			{
				Message msg = new Message(gameEvent, callbacks, data);
				mMessageQueue.Enqueue(msg);
			}
		}
		
		public void SendMessageImmediately(GameEvent gameEvent)
		{
			SendMessageImmediately(gameEvent, null);
		}
		
		public void SendMessageImmediately(GameEvent gameEvent, object data)
		{
			Dictionary<MonoBehaviour, EventCallback> callbacks = null;
			if(mEventCallbacks.TryGetValue(gameEvent, out callbacks))
			{
				foreach(KeyValuePair<MonoBehaviour, EventCallback> kvp in callbacks)
				{
					// Unity's == treats a destroyed receiver as null, so its entry is skipped with
					// an error instead of being invoked.
					if (kvp.Key == null)
					{
						Debug.LogError(string.Format("Send event failed {0}: event receiver may have already been destroyed.", gameEvent));
						continue;
					}
					
					kvp.Value(data);
				}
			}
		}
		
		private Queue<Message> mMessageQueue = new Queue<Message>();
		
		void LateUpdate()
		{
			ProcessMessageQueue();
		}
		
		private void ProcessMessageQueue()
		{
			// Messages queued by callbacks during this loop are delivered in the same pass, since
			// Count is checked again each time.
			while(mMessageQueue.Count > 0)
			{
				Message msg = mMessageQueue.Dequeue();
				
				foreach(KeyValuePair<MonoBehaviour, EventCallback> kvp in msg.Callbacks)
				{
					if (kvp.Key == null)
					{
						Debug.LogError(string.Format("Send event failed {0}: event receiver may have already been destroyed.", msg.ReceivedEvent));
						continue;
					}
					
					kvp.Value(msg.Data);
				}
			}
		}
	}
}
