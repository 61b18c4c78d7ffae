using System;
using System.IO;
using TMPro;
using UnityEngine;
using Xunit;

// The engine stand-in's state is global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Reads what the scene writes to standard output and drives it as the example does: a key a frame.
/// </summary>
public abstract class SceneTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected SceneTest()
    {
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    protected string[] Lines => output.ToString().Split(Environment.NewLine);
    /// <summary>The index that the next line printed will have in Lines.</summary>
    protected int Mark => Lines.Length - 1;

    protected static void Type(string keys)
    {
        foreach (char key in keys)
        {
            Host.Frame(Host.FromChar(key));
        }
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Host.Frame(null);
        }
    }

    protected static void RunUntil(Func<bool> condition)
    {
        for (int i = 0; !condition(); i++)
        {
            Assert.True(i < 100000, "the scene never got there");
            Host.Frame(null);
        }
    }

    protected static string Text(string tag)
    {
        return GameObject.FindGameObjectWithTag(tag).GetComponent<TextMeshProUGUI>().text;
    }
}
