/*
 * Keeps a rolling buffer of up to 200 log strings and redraws them on every GUI pass as stacked
 * labels inside a fixed 400 by 200 scroll box. Start publishes this component as the static
 * instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Console : UnityEngine.MonoBehaviour
{
	private const int TEXT_BUFFER_SIZE = 200;
	private const int TEXT_LABEL_WIDTH = 400;
	private const int TEXT_LABEL_HEIGHT = 20;
	private const int TEXT_LABEL_SPACING = 22;
	
	public static Console instance;

	Vector2 scrollPosition = Vector2.zero;

	List<string> textBuffer;

	void Awake()
	{
		textBuffer = new List<string>();
	}

	public void Log(string message)
	{
		if (textBuffer.Count >= TEXT_BUFFER_SIZE)
		{
			// Trims the oldest entries so the buffer holds exactly 200 after the add: at 200
			// entries, one is removed, then the new message brings it back to 200.
			textBuffer.RemoveRange(0, textBuffer.Count - TEXT_BUFFER_SIZE + 1);
		}

		textBuffer.Add(message);
	}

	public void Start()
	{
		instance = this;
	}

	public void OnGUI()
	{
		GUI.backgroundColor = Color.yellow;

		GUI.Box(new Rect(10, 10, TEXT_LABEL_WIDTH, 200), string.Empty);

		// Content height grows by 22 per line, so from ten lines on (220 pixels) it exceeds the
		// 200-pixel view and becomes scrollable.
		scrollPosition = GUI.BeginScrollView(new Rect(10, 10, TEXT_LABEL_WIDTH, 200), scrollPosition, new Rect(0, 0, TEXT_LABEL_WIDTH, textBuffer.Count * TEXT_LABEL_SPACING));

		float logPos = 0;
		for (int i = 0; i < textBuffer.Count; i++)
		{
			GUI.Label(new Rect(0, logPos, TEXT_LABEL_WIDTH, TEXT_LABEL_HEIGHT), textBuffer[i]);

			logPos += TEXT_LABEL_SPACING;
		}

		GUI.EndScrollView();
	}

	public void LogWarning(string message)
	{
		Log("[FFFF00]" + message + "[-]");
	}

	public void LogError(string message)
	{
		Log("[FF0000]" + message + "[-]");
	}
}
