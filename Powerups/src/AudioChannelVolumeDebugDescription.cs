/*
 * Exposes one audio channel's volume as a debug value, read and written live through the audio
 * utilities.
 */
using UnityEngine;
using System.Xml.Linq;
using System;

public class AudioChannelVolumeDebugDescription : DebugValueDescription
{
	public AudioChannelType channelType;
	
	public override void InitializeFromXml(XElement element)
	{
		base.InitializeFromXml(element);

		// Parses the required "channel" attribute without regard to case; if the attribute is
		// missing, null goes to Enum.Parse, which throws.
		channelType = (AudioChannelType)Enum.Parse(typeof(AudioChannelType), ParseStringXmlAttribute(element, "channel", null), true);
	}

	public override void SetValue(float value)
	{
		Utils.AudioUtils.SetVolume(value, channelType);
	}

	public override float GetValue()
	{
		return Utils.AudioUtils.GetVolume(channelType);
	}
}
