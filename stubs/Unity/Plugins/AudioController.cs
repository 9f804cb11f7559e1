// Stand-in for the Audio Toolkit's AudioController (not available): no sound output; each call is written to the console.
using System;

public static class AudioController
{
	public static void Play(string audioID)
	{
		if (!string.IsNullOrEmpty(audioID)) Console.Out.WriteLine("[audio] play " + audioID);
	}

	public static void PlayMusic(string audioID)
	{
		if (!string.IsNullOrEmpty(audioID)) Console.Out.WriteLine("[audio] music " + audioID);
	}

	public static void StopAll() => Console.Out.WriteLine("[audio] stop all");
}
