using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// End zone of a level. It freezes the player, shows the end screen, grades the time against three
/// targets and keeps the best time in the save.
/// </summary>
public class Finish : MonoBehaviour
{
    // VARIABLES********************************************************

    [SerializeField] public GameObject overlayLevel;
    
    // écran de fin
    [SerializeField] private TextMeshProUGUI timeText;
    [SerializeField] private Image timeBG;
    [SerializeField] private TextMeshProUGUI leftTimeText;
    [SerializeField] private Image leftTimeBG;
    [SerializeField] private TextMeshProUGUI rightTimeText;
    [SerializeField] private Image rightTimeBG;
    [SerializeField] private Image leftArrow;
    [SerializeField] private Image rightArrow;
    [SerializeField] private TextMeshProUGUI pbTimeText;
    [SerializeField] private Image pbTimeBG;
    [SerializeField] public GameObject endMenu;
    
    // joueur
    public List<Rigidbody2D> RBList = new List<Rigidbody2D>(); // liste de corps de joueur
    /// <summary>
    /// SpriteList[i] goes to RBList[i], so it needs at least as many entries as RBList.
    /// </summary>
    public List<Sprite> SpriteList = new List<Sprite>(); // images de joueur
    
    // level
    public int sceneToGo;
    
    // timer
    public TimerUI TUI;

    // stats
    private float eT;
    /// <summary>
    /// lineToEdit is the 1-based line of this level in the save and target-time files.
    /// </summary>
    private int world, lineToEdit;
    private bool _didYouWin;
    private String[] ttbLine, ttbeLine, ttbuLine;

    // MÉTHODES****************************************************************


    // appelées lors du premier appel ***********

    void Start()
    {
        // récupère le monde et lé niveau dans le nom de la scène pour savoir quelle case du fichier modifier ensuite
        MatchCollection matches = Regex.Matches(SceneManager.GetActiveScene().name, "[0-9]+");
        // The first number in the scene name is the world and the second is the level. World 3,
        // level 7 gives (3 - 1)*30 + 7 = 67. A name with fewer than two numbers throws here.
        lineToEdit = (Int32.Parse(matches[0].Value) - 1)*30 + Int32.Parse(matches[1].Value);
        // world is also the build index that Escape loads.
        world = Int32.Parse(matches[0].Value);
        _didYouWin = false;
    }

    // appelées à chaque frame *******************
    void Update()
    {
        
        // retour au monde de niv avec esc 
        if (Input.GetKeyUp(KeyCode.Escape) || Input.GetButtonUp("Cancel"))
            SceneManager.LoadScene(world);
        
        // si on a gagné

        if (_didYouWin)
        {
            // pour passer au niv suivant avec espace
            if (Input.GetKeyDown(KeyCode.Space) || Input.GetButtonDown("Jump")) 
                LoadNextLevel();
            // pour reload le niveau avec entrée
            if (Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown("Run"))
                ReloadLevel();
        }
    }

    // si le joueur entre dans la zone d'arrivée
    void OnTriggerEnter2D(Collider2D other) 
    {
        if (other.CompareTag("Player"))
            Win();
    }

    private void Win()
    {
        Debug.Log("Gagné !");
        // This turns on Space/Jump for the next level and Return/Run to reload, in Update.
        _didYouWin = true;
        
        // immobilise le joueur et change ses sprites
        for (int i = 0; i < RBList.Count; i++)
        {
            RBList[i].constraints = RigidbodyConstraints2D.FreezeAll;
            RBList[i].GetComponent<SpriteRenderer>().sprite = SpriteList[i];
        }

        // ecran de fin
        endMenu.SetActive(true);
        eT = TUI.elapsedTime; // temps du niv
        print(eT);
        timeText.text = eT.ToString("0.00");
        
        // Grading runs before saving, so it only compares against the target files, not the stored
        // best.
        evaluateTime(eT);
        
        lineChanger(eT, "_SaveTime.txt", lineToEdit); // change le temps
        
        overlayLevel.SetActive(false);
    }

    private void evaluateTime(float eT)
    { 
        // récupération des fichiers de temps à amasser
        string fileNameTTB = "_TimeToBeat.txt";
        string fileNameTTBE = "_TimeToBeatExpert.txt";
        string fileNameTTBU = "_TimeToBeatUltimate.txt";
        // Each file has one line per level, read at lineToEdit - 1 like the save. The TimeToBeat
        // and Expert lines must parse as floats.
        ttbLine = File.ReadAllLines(fileNameTTB);
        ttbeLine = File.ReadAllLines(fileNameTTBE);
        ttbuLine = File.ReadAllLines(fileNameTTBU);
        
        // insère dans les var les valeurs associées au niveau à étudier
        String timeToBeat = ttbLine[lineToEdit - 1];
        String timeToBeatExpert = ttbeLine[lineToEdit - 1];
        String timeToBeatUltimate = ttbuLine[lineToEdit - 1];
        
        // The targets go down from base to expert to ultimate. Left shows the target just beaten,
        // right the next one, and the arrow and box with nothing to show are made transparent.
        if (eT > Single.Parse(timeToBeat))
        {
            timeBG.GetComponent<Image>().color = new Color(0, 0.7f, 0, 1);
            leftTimeText.color = new Color(0, 0, 0, 0);
            leftTimeBG.GetComponent<Image>().color = new Color(0, 0, 0, 0);
            leftArrow.GetComponent<Image>().color = new Color(0, 0, 0, 0);
            rightTimeBG.GetComponent<Image>().color = new Color(0.4f, 0, 0, 0.8f);
            rightTimeText.text = timeToBeat;
        }
            
        else if (eT > Single.Parse(timeToBeatExpert))
        {
            timeBG.GetComponent<Image>().color = new Color(0.4f, 0, 0, 1);
            leftTimeBG.GetComponent<Image>().color = new Color(0.4f, 0, 0, 0.8f);
            leftTimeText.text = timeToBeat;
            rightTimeBG.GetComponent<Image>().color = new Color(0.6f, 0.6f, 0.7f, 0.8f);
            rightTimeText.text = timeToBeatExpert;
        }
        
        else if (timeToBeatUltimate == "" || eT > Single.Parse(timeToBeatUltimate))
        {
            // An empty ultimate line skips the parse, so beating expert is the top grade for that
            // level.
            timeBG.GetComponent<Image>().color = new Color(0.6f, 0.6f, 0.7f, 1);
            leftTimeBG.GetComponent<Image>().color = new Color(0.6f, 0.6f, 0.7f, 0.8f);
            leftTimeText.text = timeToBeatExpert;
            rightTimeBG.GetComponent<Image>().color = new Color(0.9f, 0.8f, 0f, 0.8f);
            rightTimeText.text = timeToBeatUltimate;
        }
        
        else
        {
            timeBG.GetComponent<Image>().color = new Color(0.9f, 0.8f, 0, 1);
            leftTimeBG.GetComponent<Image>().color = new Color(0.9f, 0.8f, 0, 0.8f);
            leftTimeText.text = timeToBeatUltimate;
            rightTimeText.color = new Color(0, 0, 0, 0);
            rightTimeBG.GetComponent<Image>().color = new Color(0, 0, 0, 0);
            rightArrow.GetComponent<Image>().color = new Color(0, 0, 0, 0);
        }
    }

    private void lineChanger(float newTime, string fileName, int line_to_edit)
    {
        String[] arrLine = File.ReadAllLines(fileName);
        // An empty line means no time is stored yet. Otherwise only a strictly lower time replaces
        // the stored one.
        if (arrLine[line_to_edit - 1] == "" || Single.Parse(arrLine[line_to_edit - 1]) > newTime)
        {
            // ToString and Single.Parse both use the current culture, so the decimal separator in
            // the file follows the locale of the machine.
            arrLine[line_to_edit - 1] = newTime.ToString("0.00");
            pbTimeBG.GetComponent<Image>().color = new Color(0.4f, 0.8f, 1, 1);
        }
        else
        {
            // The stored best is shown only when it was not beaten. On a new record, the box turns
            // light blue and the text keeps its scene value.
            pbTimeText.text = arrLine[line_to_edit - 1];
        }

        File.WriteAllLines(fileName, arrLine);
    }

    // chargement du niveau suivant
    void LoadNextLevel()
    {
        // -1 means the next scene in build order.
        if (sceneToGo == -1) // si la scène n'est pas précisée dans l'inspecteur
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1); // scène d'après
        
        else
            SceneManager.LoadScene(sceneToGo); // scène de l'inspecteur
    }

    // chargement du niveau actuel
    void ReloadLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

}
