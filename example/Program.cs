using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start: does the host's part. Builds scenes on the engine's request, runs frames of 1/30 s
/// paced to the clock, and runs the typed commands between frames, printing what they return.
/// </summary>
public static class Program
{
	const float FrameTime = 1 / 30f;

	static readonly ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
	static volatile bool inputEnded;

	public static int Main(string[] args)
	{
		Console.OutputEncoding = new UTF8Encoding(false);
		// The service stand-in's assembly, loaded before the game looks its Java class up.
		Type service = typeof(com.obritra.sdk.U3dPlugin);
		Host.PrefsFile = args.Length > 0 ? args[0] : Path.Combine(Directory.GetCurrentDirectory(), "prefs.txt");
		Commands commands = new Commands();

		Scenes.Open(Scenes.Menu);
		Console.WriteLine(commands.Do("show"));
		Console.Out.Flush();

		Thread reader = new Thread(ReadInput);
		reader.IsBackground = true;
		reader.Start();

		Stopwatch clock = Stopwatch.StartNew();
		double next = 0;
		while (!Host.QuitRequested && !commands.Quit)
		{
			string line;
			if (lines.TryDequeue(out line))
			{
				string output = commands.Do(line);
				Console.WriteLine("> " + line.Trim());
				if (output.Length > 0)
				{
					Console.WriteLine(output);
				}
				Console.Out.Flush();
				if (Host.QuitRequested || commands.Quit)
				{
					break;
				}
			}
			else if (inputEnded)
			{
				break;
			}
			Host.Frame(FrameTime);
			next += FrameTime;
			double ahead = next - clock.Elapsed.TotalSeconds;
			if (ahead > 0)
			{
				Thread.Sleep((int)(ahead * 1000));
			}
			else if (ahead < -1)
			{
				// Far behind (a long wait command): the clock starts over from now.
				next = clock.Elapsed.TotalSeconds;
			}
		}
		if (Host.QuitRequested)
		{
			Console.WriteLine("the game has quit");
		}
		Console.Out.Flush();
		return 0;
	}

	static void ReadInput()
	{
		string line;
		while ((line = Console.In.ReadLine()) != null)
		{
			lines.Enqueue(line);
		}
		inputEnded = true;
	}
}
