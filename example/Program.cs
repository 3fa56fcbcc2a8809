using System;
using UnityEngine;

namespace Example
{
    // Starts the game at its first scene (or the one named) and plays it, one command per line from standard input.
    public static class Program
    {
        public static int Main(string[] args)
        {
            World.Register();
            Host.Log = Collapse;
            Host.LoadScene(args.Length > 0 ? args[0] : "Splash");
            Host.Frame();
            var commands = new Commands(Console.Out);
            string line;
            while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
            {
                Collapse(null);
                Console.WriteLine("> " + line);
                if (!commands.Run(line)) break;
            }
            return 0;
        }

        static string s_Last;
        static int s_Repeats;

        // A log line repeated frame after frame prints once, then its count when another line (or null) comes.
        static void Collapse(string line)
        {
            if (line != null && line == s_Last) { s_Repeats++; return; }
            if (s_Repeats > 0) Console.WriteLine("(\"" + s_Last + "\" repeated " + s_Repeats + " more times)");
            s_Last = line;
            s_Repeats = 0;
            if (line != null) Console.WriteLine(line);
        }
    }
}
