// Stand-in for Unity Visual Scripting's Unity.VisualScripting namespace, which no registry serves.
// No graph runs here: each event is written to standard output and handed to the one listener that
// the host may set, so that the host can play a graph's part.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Unity.VisualScripting
{
    public static class CustomEvent
    {
        /// <summary>Set by the host; gets the target, the event's name and its arguments.</summary>
        public static Action<GameObject, string, object[]> listener;

        public static void Trigger(GameObject target, string name, params object[] args)
        {
            string shown = string.Join(", ", args.Select(a => a is string s ? "\"" + s + "\"" : Convert.ToString(a, CultureInfo.InvariantCulture)));
            PlayerLoop.Print(target?.name ?? "null", "event " + name + "(" + shown + ")");
            listener?.Invoke(target, name, args);
        }
    }
}
