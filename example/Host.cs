using System;
using UnityEngine;

/// <summary>
/// The engine's frame and keyboard: one key press a frame, turned into Unity's key names.
/// </summary>
public static class Host
{
    public const float FrameLength = 1f / 30;

    /// <summary>Runs one frame with the key pressed in it, or none.</summary>
    public static void Frame(ConsoleKeyInfo? key)
    {
        switch (key?.Key)
        {
            case null:
                break;
            case ConsoleKey.Enter:
                Input.Press("return", "");
                break;
            case ConsoleKey.Backspace:
                Input.Press("backspace", "");
                break;
            case ConsoleKey.Delete:
                Input.Press("delete", "");
                break;
            case ConsoleKey.Escape:
                Input.Press("escape", "");
                break;
            case ConsoleKey.Spacebar:
                Input.Press("space", " ");
                break;
            default:
                char typed = key.Value.KeyChar;
                if (!char.IsControl(typed)) Input.Press(char.ToLowerInvariant(typed).ToString(), typed.ToString());
                break;
        }
        PlayerLoop.RunFrame(FrameLength);
    }

    /// <summary>A character from piped input: newline is Enter, \b Backspace, DEL (0x7f) Delete, ESC Escape.</summary>
    public static ConsoleKeyInfo FromChar(char c)
    {
        ConsoleKey key = c switch
        {
            '\n' => ConsoleKey.Enter,
            '\b' => ConsoleKey.Backspace,
            '\x7f' => ConsoleKey.Delete,
            '\x1b' => ConsoleKey.Escape,
            ' ' => ConsoleKey.Spacebar,
            _ => 0
        };
        return new ConsoleKeyInfo(c, key, false, false, false);
    }
}
