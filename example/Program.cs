using System;
using UnityEngine;

/// <summary>
/// The start: builds the scene and runs the commands read from standard input, one a line.
/// Usage: dotnet run --project example [-- --prefs FILE]   (PlayerPrefs file, default playerprefs.txt)
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string prefs = "playerprefs.txt";
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--prefs")
            {
                prefs = args[i + 1];
            }
        }
        SceneBuilder.Build(prefs);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0 && !line.TrimStart().StartsWith("#"))
            {
                Console.WriteLine("> " + line.Trim());
            }
            Host.Execute(line);
        }
        return Engine.Errors.Count == 0 ? 0 : 1;
    }
}
