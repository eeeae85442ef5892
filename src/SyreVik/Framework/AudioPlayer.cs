/*
 * Plays one-shot sounds on numbered audio source channels and one music track, all as child
 * objects of this framework object, loading clips from Resources and caching them by name. Mute
 * state lives in a static AudioSettingsHelper shared by every instance. Each mute property writes
 * that state, and UpdateAudioSetting then pushes it onto the sources. Music fades out in steps on
 * a repeating 0.1 s timer, with an optional callback once the volume reaches zero.
 */
using UnityEngine;
using System.Collections.Generic;
using Object = UnityEngine.Object;
using SyreVik.Util;
using SyreVik.Framework.Audio;

namespace SyreVik.Framework
{
	public class AudioPlayer : GameFramework
	{
		public delegate void EventCallback();
		
		public string PlayingMusicClipName { get; private set; }
		public List<AudioSource> SoundAudioSources;
		public AudioSource MusicAudioSource;
		
		private Dictionary<string, AudioClip> mAudioClips;	
		
		private static AudioSettingsHelper sAudioSettingsHelper;
		
		private EventCallback mFadeOutCB;
		
		void Awake()
		{
			SoundAudioSources = new List<AudioSource>();
			
			GameObject musicSource = new GameObject("MusicAudioSource");
			musicSource.transform.parent = transform;
			MusicAudioSource = musicSource.AddComponent<AudioSource>();
			
			mAudioClips = new Dictionary<string, AudioClip>();
			
			// The helper is static, so only the first AudioPlayer to wake applies the saved mute
			// settings to its sources.
			if(sAudioSettingsHelper == null)
			{
				sAudioSettingsHelper = new AudioSettingsHelper();
								
				UpdateAudioSetting();
			}	
			
			// Sits at the main camera's position with its own AudioListener child, so Camera.main
			// must exist when this wakes.
			transform.position = Camera.main.transform.position;
			
			GameObject newGameObject = new GameObject("AudioListener");
			newGameObject.AddComponent<AudioListener>();
			newGameObject.transform.parent = transform;
		}
		
		private void NewSoundChannel()
		{
			GameObject go = new GameObject("SoundAudioSource_" + SoundAudioSources.Count);
			go.transform.parent = transform;
			SoundAudioSources.Add(go.AddComponent<AudioSource>());
		}

		private void UpdateAudioSetting()
		{
			// Music is muted while the saved setting or the temporary mute is set.
			MuteMusic(sAudioSettingsHelper.IsMusicMute || sAudioSettingsHelper.IsMusicMuteTemp);
			
			MuteSound(sAudioSettingsHelper.IsSoundMute);
		}
		
		public void PlayAudio(string audioClipName)
		{
			PlayAudio(0, audioClipName);
		}
				
		public void PlayAudio(int channel, string audioClipName)
        {
			if(sAudioSettingsHelper.IsSoundMute)
				return;

			// Create audio sources up to the requested channel
			while(channel >= SoundAudioSources.Count)
			{
				NewSoundChannel();
			}
			
			SetAudioPlaybackSpeed(channel, 1.0f);
			
			AudioClip clip = null;
			// Sound and music clips share one cache keyed by bare name, so a name first loaded
			// from BGM/ is returned here without looking in Sounds/.
			mAudioClips.TryGetValue(audioClipName, out clip);
			
            if(!clip)
			{
				clip = Resources.Load("Sounds/" + audioClipName) as AudioClip;
				if(clip)
				{
					mAudioClips.Add(audioClipName, clip);
				}
			}
			
			SoundAudioSources[channel].PlayOneShot(clip);
        }
		
		/// <summary>
		/// Sources created later by NewSoundChannel are not muted here; PlayAudio instead returns
		/// early while the sound setting is set.
		/// </summary>
		private void MuteSound(bool mute)
		{
			sAudioSettingsHelper.IsSoundMute = mute;
			
			foreach(AudioSource audioSource in SoundAudioSources)
			{
				audioSource.mute = mute;
			}
		}
		
		public void PlayMusic(string audioClipName, bool loop)
		{
			// Pitch is reset before the isPlaying check, so even a call that returns early undoes
			// a PauseMusic pause. A track already playing is never replaced by a new name.
			MusicAudioSource.pitch = 1.0f;

			if(MusicAudioSource.isPlaying)
				return;
			
			AudioClip clip = null;
			
			mAudioClips.TryGetValue(audioClipName, out clip);
			if(!clip)
			{
				clip = Resources.Load("BGM/" + audioClipName) as AudioClip;
				if(clip)
				{
					mAudioClips[audioClipName] = clip;
				}
			}
			
			MusicAudioSource.clip = clip;
			MusicAudioSource.loop = loop;
			MusicAudioSource.Play();
			
			PlayingMusicClipName = audioClipName;
		}
		
		public void PauseMusic(bool pause)
		{
			MusicAudioSource.pitch = pause ? 0.0f : 1.0f;
		}
		
		public void StopMusic()
		{
			MusicAudioSource.Stop();
			MusicAudioSource.clip = null;
		}
		
		public void StopAudio(int channel)
		{
			if(channel >= SoundAudioSources.Count)
				return;
						
			SoundAudioSources[channel].Stop();
		}
		
		public bool IsSoundMute
		{
			get
			{
				return sAudioSettingsHelper.IsSoundMute;
			}
			// Every mute setter stores its value and then reapplies all three flags to the
			// sources.
			set
			{
            	sAudioSettingsHelper.IsSoundMute = value;
				
				UpdateAudioSetting();
			}
		}
		
		/// <summary>
		/// Kept in memory only; music is muted while this or IsMusicMute is set.
		/// </summary>
		public bool IsMusicMuteTemp
		{
			get
			{
				return sAudioSettingsHelper.IsMusicMuteTemp;
			}
			set
			{
            	sAudioSettingsHelper.IsMusicMuteTemp = value;
				
				UpdateAudioSetting();
			}
		}
		
		public bool IsMusicMute
		{
			get
			{
				return sAudioSettingsHelper.IsMusicMute;
			}
			set
			{
            	sAudioSettingsHelper.IsMusicMute = value;
				
				UpdateAudioSetting();
			}
		}
		
		private void MuteMusic(bool mute)
		{
			MusicAudioSource.mute = mute;
		}
		
		public void SetMusicVolume(float volume)
		{
			MusicAudioSource.volume = volume;
		}
		
		public void SetAudioPlaybackSpeed(int channel, float speed)
		{
			if(channel >= SoundAudioSources.Count)
				return;

			SoundAudioSources[channel].pitch = speed;
		}
		
		public void FadeOutMusic(EventCallback fadeoutCB)
		{
			mFadeOutCB = fadeoutCB;
			FadeOutMusic();
		}
		
		public void FadeOutMusic()
		{
			// Each step takes 0.5 off the volume: from 1.0 it goes to 0.5, then 0.0, and the third
			// call, about 0.2 s after the first, runs the callback. Volume then stays at zero
			// until SetMusicVolume is called.
			if(MusicAudioSource.volume > 0.0f)
			{
				MusicAudioSource.volume -= 0.5f;
				AlarmTimer.GetTimer(gameObject).StartTimer(0.1f,
				delegate()
				{
					FadeOutMusic();
				});
			}
			else
			{
				// Cleared after running so that a later fade without a callback does not repeat
				// it.
				if(mFadeOutCB != null)
					mFadeOutCB();
				mFadeOutCB = null;
			}
		}
	}
}
