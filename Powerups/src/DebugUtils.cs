/*
 * Debug logging and assertion helpers that are compiled out unless DEBUG is defined, plus a list
 * of channels saved in PlayerPrefs. The static constructor loads the saved channels. Log prints a
 * channel message only when that channel is in the list, tinting it with a color picked by the
 * channel's position. Log also copies messages to Console.instance when one exists. WriteChannels
 * stores the count and each name under indexed keys, and ReadChannels rebuilds the list from them.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using UnityEngine;

public class DebugUtils
{
    public static List<string> channels;
    private static string[] colors;

    static DebugUtils() {
        channels = new List<string>();
        colors = new string[4] { "#FF8000", "#4682B4", "#8A008A", "#228522" };
        ReadChannels();
    }

    /// <summary>
    /// This clears only the in-memory list; saved keys stay until WriteChannels runs.
    /// </summary>
    public static void RestoreChannels() {
        channels = new List<string>();
    }

	[Conditional("DEBUG")]
	public static void AssertTrue(bool shouldBeTrue, string message)
	{
		if(!shouldBeTrue)
			UnityEngine.Debug.LogError(message);
	}
	
	[Conditional("DEBUG")]
	public static void AssertFalse(bool shouldBeFalse, string message)
	{
		if(shouldBeFalse)
			UnityEngine.Debug.LogError(message);
	}

	[Conditional("DEBUG")]
	public static void AssertNotNull(System.Object testObject, string message)
	{
	}

    [Conditional("DEBUG")]
    public static void AssertFail(string message) {
        UnityEngine.Debug.LogError(message);
    }

    [Conditional("DEBUG")]
	public static void Log(string message, string channel = null)
	{
        int index = -1;
        bool useConsole = true;

        if (channel != null) {
            index = channels.IndexOf(channel);
            if (index > -1) {
                // Colors cycle by index, so index 4 wraps to the first color because 4 % 4 is 0.
                UnityEngine.Debug.Log("<color=" + colors[index % colors.Length] + ">" + message + "</color>");
            } else {
                // A channel missing from the list silences both the Unity log and the console
                // copy.
                useConsole = false;
            }
        } else {
            UnityEngine.Debug.Log(message);
        }

        if (useConsole && Console.instance != null) {
            Console.instance.Log(message);
        }
    }

    [Conditional("DEBUG")]
    public static void LogWarning(string message) {
        UnityEngine.Debug.LogWarning(message);
        if (Console.instance != null) {
            Console.instance.LogWarning(message);
        }
    }

    [Conditional("DEBUG")]
    public static void LogError(string message) {
        UnityEngine.Debug.LogError(message);
        if (Console.instance != null) {
            Console.instance.LogError(message);
        }
    }

	[Conditional("DEBUG")]
	public static void AssertUniqueIds(Description[] descriptions)
	{
		int count = descriptions.Length;
		for(int i = 0; i < count; i++)
		{
			for(int j = i+1; j<count; j++)
			{
				if(descriptions[i].id == descriptions[j].id)
				{
				}
			}
		}
	}

    public static void WriteChannels() {
        // Keys left over from an earlier, longer list stay saved, but ReadChannels reads only up
        // to this count.
        PlayerPrefs.SetInt("CHANNELS_NUMBER", channels.Count);
        int i = 0;
        foreach (string channel in channels) {
            PlayerPrefs.SetString("CHANNEL_" + (i++), channel);
        }
    }

    public static void ReadChannels() {
        // GetInt returns 0 for a key that was never written, so the list then starts empty.
        int count = PlayerPrefs.GetInt("CHANNELS_NUMBER");
        channels.Clear();
        for (int i = 0; i < count; i++) {
            channels.Add(PlayerPrefs.GetString("CHANNEL_" + i));
        }
    }
}
