using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The engine's frame and keyboard: one key press a frame, turned into Unity's key names.
/// </summary>
public static class Host
{
    public const float FrameLength = 1f / 30;

    static readonly Dictionary<ConsoleKey, string> keyNames = new Dictionary<ConsoleKey, string>
    {
        [ConsoleKey.Enter] = "return",
        [ConsoleKey.Backspace] = "backspace",
        [ConsoleKey.Delete] = "delete",
        [ConsoleKey.Escape] = "escape",
        [ConsoleKey.Spacebar] = "space"
    };

    /// <summary>Runs one frame with the key pressed in it, or none.</summary>
    public static void Frame(ConsoleKeyInfo? key)
    {
        if (key is ConsoleKeyInfo pressed)
        {
            // As Unity's inputString: a printable character, \b for Backspace and \n for Enter.
            string text = pressed.Key == ConsoleKey.Backspace ? "\b"
                : pressed.Key == ConsoleKey.Enter ? "\n"
                : char.IsControl(pressed.KeyChar) ? "" : pressed.KeyChar.ToString();
            if (keyNames.TryGetValue(pressed.Key, out string name)) Input.Press(name, text);
            else if (text != "") Input.Press(text.ToLowerInvariant(), text);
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
