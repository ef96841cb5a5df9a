using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// Runs the built example as a user does, in a folder of its own that holds the config a test
/// writes; the config's addresses point at a listener that records each call.
/// </summary>
sealed class Panel : IDisposable
{
    public readonly string Url;
    readonly List<(string Path, DateTime Time)> calls = new List<(string, DateTime)>();
    readonly string folder = Directory.CreateTempSubdirectory().FullName;
    readonly HttpListener listener = new HttpListener();
    readonly StringBuilder output = new StringBuilder();
    Process process;

    public Panel()
    {
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        Url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
        free.Stop();
        listener.Prefixes.Add(Url);
        listener.Start();
        Listen();
    }

    async void Listen()
    {
        try
        {
            while (true)
            {
                HttpListenerContext context = await listener.GetContextAsync();
                lock (calls)
                {
                    calls.Add((context.Request.Url.AbsolutePath, DateTime.Now));
                }
                context.Response.Close();
            }
        }
        catch (Exception) when (!listener.IsListening)
        {
            // Stopped by Dispose.
        }
    }

    public string Output
    {
        get
        {
            lock (output)
            {
                return output.ToString();
            }
        }
    }

    // The UI panel's file: four unread lines, then five lines a slot; slot 1's values are given.
    public IEnumerable<string> UIConfig(string label1, string start1 = "None", string end1 = "None")
    {
        IEnumerable<string> lines = new[] { "-", "-", "-", "-", "Button 1", label1, Url + "slot1", start1, end1 };
        return lines.Concat(Enumerable.Range(2, 8).SelectMany(
            i => new[] { "Button " + i, "Label" + i, Url + "slot" + i, "None", "None" }));
    }

    // The list panel's file: three unread lines, then four lines an entry, one entry a time.
    public IEnumerable<string> ListConfig(params string[] times)
    {
        IEnumerable<string> lines = new[] { "-", "-", "-" };
        return lines.Concat(times.SelectMany(
            (time, i) => new[] { "Command " + (i + 1), "Entry" + (i + 1), Url + "entry" + (i + 1), time }));
    }

    public void Write(string file, IEnumerable<string> lines)
    {
        File.WriteAllLines(Path.Combine(folder, file), lines);
    }

    public void Start(string panel)
    {
        string example = Path.Combine(AppContext.BaseDirectory, "Example.dll");
        process = Process.Start(new ProcessStartInfo("dotnet", new[] { example, panel })
        {
            WorkingDirectory = folder,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        });
        process.OutputDataReceived += (sender, e) =>
        {
            lock (output)
            {
                output.Append(e.Data).Append('\n');
            }
        };
        process.BeginOutputReadLine();
        process.StandardInput.AutoFlush = true;
    }

    public void Type(string line)
    {
        process.StandardInput.WriteLine(line);
    }

    // Waits a few seconds at most for the text to be printed.
    public bool Shows(string text)
    {
        return Until(() => Output.Contains(text));
    }

    // Waits a few seconds at most for that many calls, and returns all calls so far by path.
    public List<(string Path, DateTime Time)> Called(int count)
    {
        Until(() => calls.Count >= count);
        lock (calls)
        {
            return calls.OrderBy(c => c.Path).ToList();
        }
    }

    // The start of the second that is a few seconds ahead.
    public static DateTime SecondsAhead(int seconds)
    {
        DateTime now = DateTime.Now;
        return now.AddTicks(-(now.Ticks % TimeSpan.TicksPerSecond)).AddSeconds(seconds);
    }

    public static bool Until(Func<bool> done)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!done())
        {
            if (watch.Elapsed.TotalSeconds > 5)
            {
                return false;
            }
            Thread.Sleep(20);
        }
        return true;
    }

    public void Dispose()
    {
        process.StandardInput.Close();
        if (!process.WaitForExit(5000))
        {
            process.Kill();
        }
        listener.Stop();
        Directory.Delete(folder, true);
    }
}
