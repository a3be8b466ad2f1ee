using System;
using StandIn;

/// <summary>
/// Starts the game on the Title scene and reads the player's commands from standard input, one a
/// line (see Host.Execute). Options: --prefs FILE, the file that keeps PlayerPrefs between runs
/// (playerprefs.json by default); --service, game-service mode with Play Games.
/// </summary>
static class Program
{
    static void Main(string[] args)
    {
        string prefsFile = "playerprefs.json";
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--prefs" && i + 1 < args.Length) prefsFile = args[++i];
            else if (args[i] == "--service") GameManager.IsGameServiceMode = true;
        }

        Host.Start(prefsFile);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            if (!Host.Execute(line)) break;
        }
        if (Engine.QuitRequested) Console.WriteLine("[the application quits]");
        Host.Leave();
    }
}
