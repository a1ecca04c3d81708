using System.Collections.Generic;
using UnityEngine;

namespace Utils
{
	/// <summary>
	/// A volume for each audio channel, full until set; sounds play at their channel's volume.
	/// </summary>
	public static class AudioUtils
	{
		private static Dictionary<AudioChannelType, float> volumes = new Dictionary<AudioChannelType, float>();
		
		public static float GetVolume(AudioChannelType channelType)
		{
			float volume;
			
			return volumes.TryGetValue(channelType, out volume) ? volume : 1f;
		}
		
		public static void SetVolume(float volume, AudioChannelType channelType)
		{
			volumes[channelType] = volume;
		}
		
		public static void PlayAudio(AudioSource audioSource, AudioClip audioClip, AudioChannelType channelType)
		{
			audioSource.clip = audioClip;
			audioSource.volume = GetVolume(channelType);
			audioSource.Play();
		}
	}
}
