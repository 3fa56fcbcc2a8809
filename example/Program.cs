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
            Host.LoadScene(args.Length > 0 ? args[0] : "Splash");
            Host.Frame();
            var commands = new Commands(Console.Out);
            string line;
            while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                if (!commands.Run(line)) break;
            }
            return 0;
        }
    }
}
