// The start: does the engine's part for the game's scripts and nothing more. It runs the
// [RuntimeInitializeOnLoadMethod] methods, registers the scenes (HostScenes), loads "login" (or the
// scene named by its argument: "gendata", the data generator), then
// runs frames in real time, about 30 a second (a frame's time step is capped at 1/3 s, as the
// engine caps it), while a reader thread queues the lines typed on standard input (or read from a
// file or pipe). One command runs between two frames:
//
//   click <component>[#n] <method> [arg]   call a method on an active component, as a tap on a
//                                          button does (or as native code calls the game)
//   screen                                 the open screens and the text of their labels
//   wait <seconds>                         run frames for that long before the next command
//   quit                                   end (so does the end of the input)
//
// The game's Debug output goes to standard output.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Text;
using System.Threading;
using UnityEngine;

static class Program
{
    const double FrameSeconds = 1.0 / 30.0;
    const float MaxStep = 1f / 3f;

    static int Main(string[] args)
    {
        Console.OutputEncoding = new UTF8Encoding(false);
        bool echo = Console.IsInputRedirected;

        Engine.RunInitializeOnLoadMethods(typeof(Login).Assembly);
        HostScenes.Register();
        Engine.LoadScene(args.Length > 0 ? args[0] : "login");

        ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
        Thread reader = new Thread(() =>
        {
            var input = new System.IO.StreamReader(Console.OpenStandardInput(), new UTF8Encoding(false));
            string line;
            while ((line = input.ReadLine()) != null) lines.Enqueue(line);
            lines.Enqueue(null);
        });
        reader.IsBackground = true;
        reader.Start();

        Stopwatch clock = Stopwatch.StartNew();
        double last = 0, waitUntil = 0;
        while (!Engine.QuitRequested)
        {
            string line;
            if (clock.Elapsed.TotalSeconds >= waitUntil && lines.TryDequeue(out line))
            {
                if (line == null) break;
                line = line.Trim();
                if (line.Length > 0 && !line.StartsWith("#", StringComparison.Ordinal))
                {
                    if (echo) Console.WriteLine("> " + line);
                    string[] words = line.Split(new[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
                    string cmd = words[0].ToLowerInvariant();
                    if (cmd == "quit" || cmd == "exit") break;
                    if (cmd == "screen")
                    {
                        Console.Write(HostCommands.Screen());
                    }
                    else if (cmd == "wait" && words.Length == 2 && double.TryParse(words[1], System.Globalization.NumberStyles.Float,
                                 System.Globalization.CultureInfo.InvariantCulture, out double seconds))
                    {
                        waitUntil = clock.Elapsed.TotalSeconds + seconds;
                    }
                    else if (cmd == "click" && words.Length >= 3)
                    {
                        string[] rest = words[2].Split(new[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
                        string error = HostCommands.Click(words[1], rest[0], rest.Length > 1 ? rest[1].Trim() : null);
                        if (error != null) Console.WriteLine("! " + error);
                    }
                    else
                    {
                        Console.WriteLine("! commands: click <component>[#n] <method> [arg] | screen | wait <seconds> | quit");
                    }
                    Console.Out.Flush();
                }
            }

            double now = clock.Elapsed.TotalSeconds;
            Engine.Step((float)Math.Min(now - last, MaxStep));
            last = now;
            double spare = FrameSeconds - (clock.Elapsed.TotalSeconds - now);
            if (spare > 0) Thread.Sleep(TimeSpan.FromSeconds(spare));
        }

        Console.Out.Flush();
        return 0;
    }
}
