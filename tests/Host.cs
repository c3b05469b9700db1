// Ce que partagent les tests : un dossier de travail avec une copie des fichiers du jeu, et un moteur
// remis à zéro. Le stand-in a un état global (temps, touches, sélection, scène, dossier) : pas de parallèle.
using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Host : IDisposable
{
    /// <summary>
    /// A new folder per test, so one test's saved files never reach another.
    /// </summary>
    private readonly string scratch = Path.Combine(Path.GetTempPath(), "platformer-" + Guid.NewGuid());

    protected Host()
    {
        Directory.CreateDirectory(scratch);
        foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "data")))
            File.Copy(file, Path.Combine(scratch, Path.GetFileName(file)));
        // Saved and Save open the game files by relative name, so the working directory must be
        // the copy.
        Environment.CurrentDirectory = scratch;
        // This clears the static engine state left by the previous test. Level is the only scene
        // in the build unless a test resets again.
        Engine.Reset("Level");
    }

    public void Dispose()
    {
        // This leaves the scratch folder before deleting it.
        Environment.CurrentDirectory = AppContext.BaseDirectory;
        Directory.Delete(scratch, true);
    }

    // une ligne de _SaveTime.txt, par son index
    protected static string Saved(int index) => File.ReadAllLines("_SaveTime.txt")[index];

    // écrit une ligne d'un fichier du jeu, par son index
    protected static void Save(int index, string value, string file = "_SaveTime.txt")
    {
        string[] lines = File.ReadAllLines(file);
        lines[index] = value;
        File.WriteAllLines(file, lines);
    }

    protected static T Find<T>(string name) => Engine.Find(name).GetComponent<T>();

    // ce que montre à l'écran le texte ou l'image de ce nom
    protected static string Text(string name) => Find<TextMeshProUGUI>(name).text;
    protected static Color ColorOf(string name) => Find<Image>(name).color;

    protected static string ActiveScene() => SceneManager.GetActiveScene().name;
}
