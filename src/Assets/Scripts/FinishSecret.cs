using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Secret exit. After winCooldown seconds it records 999.99 as the level time and loads the next
/// scene.
/// </summary>
public class FinishSecret : MonoBehaviour
{
    // VARIABLES********************************************************
    
    // cooldowns/timers
    public float winCooldown;
    
    // level
    public int sceneToGo;

    // MÉTHODES****************************************************************

    // appelées lors du premier appel ***********
    void Start()
    {
    }

    // appelées à chaque frame *******************
    void Update() { }
    
    // si le joueur entre dans la zone d'arrivée
    void OnTriggerEnter2D(Collider2D other) 
    {
        // Every entry schedules another call, found by method name.
        if (other.CompareTag("Player"))
            Invoke("WinSecret", winCooldown);
    }

    void WinSecret()
    {
        print("!!!");
        
        // récupère le monde et lé niveau dans le nom de la scène pour savoir quelle case du fichier modifier ensuite
        MatchCollection matches = Regex.Matches(SceneManager.GetActiveScene().name, "[0-9]+");
        // This uses the same world/level line formula as Finish: (world - 1)*30 + level, 1-based.
        int lineToEdit = (Int32.Parse(matches[0].Value) - 1)*30 + Int32.Parse(matches[1].Value);
        
        // It is written only into an empty slot or over a slower time, so a recorded time below
        // 999.99 is kept.
        lineChanger(999.99f, "_SaveTime.txt", lineToEdit); // change le temps

        if (sceneToGo == -1) // si la scène n'est pas précisée dans l'inspecteur
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1); // scène d'après
        
        else
            SceneManager.LoadScene(sceneToGo); // scène de l'inspecteur
    }

    private static void lineChanger(float newTime, string fileName, int line_to_edit)
    {
        String[] arrLine = File.ReadAllLines(fileName);
        if (arrLine[line_to_edit - 1] == "" || Single.Parse(arrLine[line_to_edit - 1]) > newTime)
        {
            arrLine[line_to_edit - 1] = newTime.ToString("0.00");
        }
        File.WriteAllLines(fileName, arrLine);
    }
}
