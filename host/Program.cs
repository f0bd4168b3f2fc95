// The host example's console: starts the game and reads one command a line from standard input
// (see GameHost.Run); set HOST_VERBOSE=1 to see the game's own log too.
using System;

public static class Program
{
    public static int Main(string[] pArgs)
    {
        GameHost tHost = new GameHost();
        Console.Write(tHost.Start(null, Environment.GetEnvironmentVariable("HOST_VERBOSE") == "1"));
        string tLine;
        while (!tHost.HasQuit && (tLine = Console.ReadLine()) != null)
        {
            Console.Write(tHost.Run(tLine));
        }
        return 0;
    }
}
