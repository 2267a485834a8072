using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: dotnet run --project example -- [SCENE] [--data FOLDER] [--seed N]
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string scene = "Game";
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--data" && i + 1 < args.Length) Application.persistentDataPath = Path.GetFullPath(args[++i]);
            else if (args[i] == "--seed" && i + 1 < args.Length && int.TryParse(args[i + 1], out int seed)) { UnityEngine.Random.InitState(seed); i++; }
            else if (!args[i].StartsWith("--")) scene = args[i];
            else
            {
                Console.Error.WriteLine("usage: dotnet run --project example -- [Game|CarrierTest|AdinCubeExample] [--data FOLDER] [--seed N]");
                return 2;
            }
        }

        Directory.CreateDirectory(Application.persistentDataPath);
        Scenes.Register();
        Host.LoadScene(scene);
        var commands = new Commands(Console.Out);
        commands.Execute("wait");
        Console.WriteLine(Commands.help);

        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            commands.Execute(line);
        }
        return 0;
    }
}
