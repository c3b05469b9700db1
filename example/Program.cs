// L'exemple : joue le rôle de Unity et parcourt une fois la boucle du jeu, en affichant l'écran après
// chaque étape. Se lance depuis src/, où le jeu lit ses fichiers :
//   dotnet run --project ../example -- MONDE NIVEAU SECONDES
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length != 3 || !int.TryParse(args[0], out int world) || !int.TryParse(args[1], out int level)
            || !float.TryParse(args[2], out float seconds))
        {
            Console.Error.WriteLine("usage (from src/): dotnet run --project ../example -- WORLD LEVEL SECONDS");
            return 1;
        }

        Screens.Open("WorldSelect");
        Engine.RunFrame(Screens.Frame);
        Screens.Select(world);
        Show("WorldSelect, world " + world + " selected");

        Engine.Find("WorldSelect").GetComponent<CircleColor>().GoToWorld("LevelSelect" + world);
        Engine.RunFrame(Screens.Frame);
        Screens.Select(level);
        Show("LevelSelect" + world + ", level " + level + " selected");

        Engine.Find("LevelSelect").GetComponent<LevelSelect>().GoToLevel(world + "-" + level);
        Screens.PlayLevel(seconds);
        Screens.ReachFinish();
        Show("level " + world + "-" + level + ", finished after " + seconds + " s");

        Screens.Release(KeyCode.Escape);
        Engine.RunFrame(Screens.Frame);
        Screens.Select(level);
        Show("Escape: LevelSelect" + world + " again, level " + level + " selected");

        Screens.Release(KeyCode.Escape);
        Engine.RunFrame(Screens.Frame);
        Screens.Select(world);
        Show("Escape: WorldSelect again, world " + world + " selected");
        return 0;
    }

    private static void Show(string step)
    {
        Console.WriteLine();
        Console.WriteLine("== " + step);
        Screens.Print();
    }
}
