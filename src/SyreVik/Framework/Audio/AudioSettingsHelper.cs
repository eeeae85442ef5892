/*
 * Keeps the music and sound mute choices in PlayerPrefs as 1 or 0 under fixed keys, plus a music
 * mute flag held only in memory. AudioPlayer shares one static instance of it.
 */
using UnityEngine;
using Object = UnityEngine.Object;
using SyreVik.Util;

namespace SyreVik.Framework.Audio
{
	public class AudioSettingsHelper
	{
	    private const string SETTING_KEY_MUSIC_MUTE = "SETTING_KEY_MUSIC_MUTE";
	    private const string SETTING_KEY_SOUND_MUTE = "SETTING_KEY_SOUND_MUTE";
		
		public bool IsMusicMute
		{
			// Reads PlayerPrefs on every get, so an absent key gives 0, which means not muted.
			get
			{
				int mute = PlayerPrefs.GetInt(SETTING_KEY_MUSIC_MUTE);
				mIsMusicMute = mute > 0; 
				return mIsMusicMute;
			}
			set
			{
				mIsMusicMute = value;
			    PlayerPrefs.SetInt(SETTING_KEY_MUSIC_MUTE, value ? 1 : 0);
			}
		}
		
		public bool IsMusicMuteTemp = false;
		
		private bool mIsMusicMute;
		
		public bool IsSoundMute
		{
			get
			{
				int mute = PlayerPrefs.GetInt(SETTING_KEY_SOUND_MUTE);
				mIsSoundMute = mute > 0;
				return mIsSoundMute;
			}
			set
			{
				mIsSoundMute = value;
			    PlayerPrefs.SetInt(SETTING_KEY_SOUND_MUTE, value ? 1 : 0);
			}
		}
		
		private bool mIsSoundMute;
	}
}
