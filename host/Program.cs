/*
 * Runs the game as a console loop. It starts the Driver, prints the first screen, and prints
 * Driver.Do's answer to each line until input ends or the application quits. It then saves prefs
 * and stops the server.
 */
using System;
using System.IO;

/// <summary>
/// Starts the game: `dotnet run --project host -- [--prefs DIR] [--port N]`, then reads typed commands.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string prefs = Path.Combine(Path.GetTempPath(), "motor-prefs");
        int port = 8645;
        // Arguments are read as flag-value pairs. An unknown flag skips its value, and a last flag
        // without a value is ignored.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--prefs")
            {
                prefs = args[i + 1];
            }
            else if (args[i] == "--port")
            {
                port = int.Parse(args[i + 1]);
            }
        }
        Driver.Start(prefs, port);
        Console.Write(Driver.Screen());
        string line;
        while (!UnityEngine.Application.isQuitting && (line = Console.ReadLine()) != null)
        {
            // A failing command prints its message, and the loop goes on.
            try
            {
                Console.Write(Driver.Do(line));
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
        UnityEngine.PlayerPrefs.Save();
        Driver.Server.Stop();
    }
}
