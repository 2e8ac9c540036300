// Stand-in for the MIDI synth plug-in: prints each short message it is sent.
using System;

public static class MIDISynthScript
{
	public static void ShortMessage(int status, int data1, int data2)
	{
		Console.WriteLine("midi: " + status.ToString("X2") + " " + data1 + " " + data2);
	}
}
