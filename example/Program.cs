using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;

// Starts a scene, `play` (the default) or `scores`, and runs it in real time, about 30 frames a
// second, until the input ends or Ctrl-C.
if (args.Length > 0 && args[0] == "scores")
{
    Scenes.Scores();
}
else
{
    Scenes.Play();
}

BlockingCollection<ConsoleKeyInfo> keys = new BlockingCollection<ConsoleKeyInfo>();
new Thread(() =>
{
    if (Console.IsInputRedirected)
    {
        for (int c = Console.In.Read(); c >= 0; c = Console.In.Read())
        {
            keys.Add(Host.FromChar((char)c));
        }
    }
    else
    {
        while (true)
        {
            keys.Add(Console.ReadKey(true));
        }
    }
    keys.CompleteAdding();
}) { IsBackground = true }.Start();

Stopwatch clock = Stopwatch.StartNew();
for (long frame = 1; !keys.IsCompleted; frame++)
{
    Host.Frame(keys.TryTake(out ConsoleKeyInfo key) ? key : null);
    int ahead = (int)(frame * 1000 * Host.FrameLength - clock.ElapsedMilliseconds);
    if (ahead > 0) Thread.Sleep(ahead);
}
