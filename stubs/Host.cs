// Stand-in for the Unity engine's player loop and asset database: the host surface that example/
// and tests/ use to register scenes and resources, load the first scene, step frames, set input
// and read the event log.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class Host
    {
        /// <summary>Every event line, as printed: "[time] text".</summary>
        public static readonly List<string> Lines = new List<string>();

        /// <summary>When false, lines are recorded but not printed.</summary>
        public static bool Echo = true;

        public static void Log(string text)
        {
            string line = string.Format(System.Globalization.CultureInfo.InvariantCulture, "[{0:0.00}] {1}", Time.time, text);
            Lines.Add(line);
            if (Echo)
            {
                Console.WriteLine(line);
            }
        }
    }
}
