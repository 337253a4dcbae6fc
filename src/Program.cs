using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;
using SonicBloom.Koreo;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: registers the scenes and prefabs, loads "Start" as Unity would and runs the frames in
/// real time. Each stdin line is one input (see README); end of input quits.
/// </summary>
public static class Program
{
    public static void Register()
    {
        Engine.RegisterScene("Start", Scenes.BuildStart);
        Engine.RegisterScene("Game", Scenes.BuildGame);
        LevelPrefabs.Register();
        UIPrefabs.Register();
    }

    public static void Main(string[] args)
    {
        Engine.Output = Console.WriteLine;
        // PlayerPrefs are kept between runs in the user's data folder (or the folder given as argument).
        string dataPath = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ShipGame", "data");
        Engine.Reset(dataPath);
        Register();
        SceneManager.LoadScene("Start");

        var lines = new ConcurrentQueue<string>();
        var reader = new Thread(() =>
        {
            string line;
            while ((line = Console.In.ReadLine()) != null) lines.Enqueue(line);
            lines.Enqueue("quit");
        }) { IsBackground = true };
        reader.Start();

        var clock = Stopwatch.StartNew();
        long frame = 0;
        float waitUntil = 0;
        bool quit = false;
        while (!quit)
        {
            try
            {
                // Lines are applied on this thread, before the frame that takes them as input.
                while (!quit && Time.time >= waitUntil && lines.TryDequeue(out string line))
                {
                    string[] p = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    if (p.Length == 0) continue;
                    switch (p[0].ToLowerInvariant())
                    {
                        case "a": Engine.PressKey(KeyCode.A); break;
                        case "d": Engine.PressKey(KeyCode.D); break;
                        case "left": Engine.PressKey(KeyCode.LeftArrow); break;
                        case "right": Engine.PressKey(KeyCode.RightArrow); break;
                        case "tap" when p.Length == 3:
                            Engine.Tap(float.Parse(p[1], CultureInfo.InvariantCulture), float.Parse(p[2], CultureInfo.InvariantCulture));
                            break;
                        case "drag" when p.Length == 5:
                            float F(int i) => float.Parse(p[i], CultureInfo.InvariantCulture);
                            Engine.Drag(F(1), F(2), F(3), F(4));
                            break;
                        case "click" when p.Length >= 2:
                            string name = line.Trim().Substring(5).Trim();
                            if (!Engine.Click(name)) Engine.Log("nothing to click: " + name);
                            break;
                        case "pause": Engine.ApplicationPause(true); break;
                        case "resume": Engine.ApplicationPause(false); break;
                        case "wait" when p.Length == 2:
                            waitUntil = Time.time + float.Parse(p[1], CultureInfo.InvariantCulture);
                            break;
                        case "event" when p.Length == 2: Koreographer.Instance.SendEvent(p[1]); break;
                        case "quit": quit = true; break;
                        default: Engine.Log("unknown input: " + line); break;
                    }
                }
                if (quit) break;
                Engine.Frame();
            }
            catch (Exception e)
            {
                Engine.Log(e.ToString());
            }
            frame++;
            // 60 frames per second of wall time: sleep until this frame's slot has passed.
            long due = frame * 1000 / 60;
            long now = clock.ElapsedMilliseconds;
            if (due > now) Thread.Sleep((int)(due - now));
        }
        Engine.Quit();
    }
}
