using System;
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// World select menu. It reads the save file, unlocks, locks and colours the world buttons, and
/// shows the stats of the selected world.
/// </summary>
public class CircleColor : MonoBehaviour
{
    //VARIABLES**************************************************************************
    public List<Button> buttonList = new List<Button>();
    /// <summary>
    /// This list follows buttonList index for index. Entry i is hidden while world i stays locked.
    /// </summary>
    public List<GameObject> buttonListActive = new List<GameObject>();
    /// <summary>
    /// The world whose button is named n shows thumbnailList[n - 1].
    /// </summary>
    public List<Sprite> thumbnailList = new List<Sprite>();

    [SerializeField] private TextMeshProUGUI titleText;
    [SerializeField] private TextMeshProUGUI completedText;
    [SerializeField] private TextMeshProUGUI scoreText;
    [SerializeField] private Image worldBG;
    [SerializeField] private Image titleBG;
    [SerializeField] private Image infosBG;
    [SerializeField] private Image worldThumbnail;
    /// <summary>
    /// Start turns this on only when save index 325 (10*30 + 25, the score line of buttonList[10])
    /// is exactly 1.
    /// </summary>
    [SerializeField] public  GameObject changeChapter;
    
    // limites de niveaux
    public int levelsToClear;
    /// <summary>
    /// Ascending thresholds on the FC counter of a world. Below scoreLimit_1 is green, then red,
    /// then silver, and from scoreLimit_3 upward gold.
    /// </summary>
    public int scoreLimit_1;
    public int scoreLimit_2;
    public int scoreLimit_3;

    // variables de temps
    private int _worldActive;
    /// <summary>
    /// Both are read once in Start. Changes written to the file later in this scene are not seen
    /// here.
    /// </summary>
    private String[] scoreLine, nameLine;
    
    //MÉTHODES**************************************************************************

    //lors du premier appel**************
    void Start()
    {
        // Starting at 0 makes the first selected button with a nonzero numeric name refresh the
        // panel.
        _worldActive = 0;
        
        // lis les fichiers .txt de temps et de noms de niveaux
        String fileName = "_SaveTime.txt";
        // These relative paths resolve against the working directory of the process. A missing
        // file throws, and the menu is left unset.
        String namesFile = "_LevelNames.txt";
        // Each world takes 30 lines. For world index w, array index w*30 + 25 is its score and
        // unlock flag, +26 is levels cleared and +27 is the FC counter. World 0 must never have
        // score 0, or Start reads index -4.
        scoreLine = File.ReadAllLines(fileName);
        nameLine = File.ReadAllLines(namesFile);

        // boucle dans la liste boutons de chaque monde
        for (int i = 0; i < buttonList.Count; i++)
        {
            // va lire le score, qui sert en même temps de validateur pour pouvoir cliquer sur le bouton
            int score = Int32.Parse(scoreLine[i * 30 + 25]);

            // pour savoir combien de lvs sont finis
            int levelsCleared = Int32.Parse(scoreLine[i * 30 + 26]);

            // et pour le compteur de chats
            int FCcounter = Int32.Parse(scoreLine[i * 30 + 27]);
            
            // si score == 0, le monde n'est pas encore débloqué
            if (score == 0)
            {
                // si assez de lvs du monde precedent sont finis
                if (Int32.Parse(scoreLine[(i - 1) * 30 + 26]) >= levelsToClear)
                {
                    // on le débloque
                    lineChanger(1, "_SaveTime.txt", i*30 + 26);
                }
                else // si c'est false, le désactive
                    buttonListActive[i].SetActive(false);
            }
            
            // sinon, si le nb de lvs finis est le nb de lvs principaux
            else if (levelsCleared >= levelsToClear)
            {
                // le couleur suivant le nb de FC
                if (FCcounter < scoreLimit_1)
                    buttonList[i].GetComponent<Image>().color = new Color(0,1,0,1f);
                
                else if (FCcounter < scoreLimit_2)
                    buttonList[i].GetComponent<Image>().color = new Color(0.6f,0,0,1f);
                
                else if (FCcounter < scoreLimit_3)
                    buttonList[i].GetComponent<Image>().color = new Color(0.6f,0.6f,0.7f,1f);
                
                else
                    buttonList[i].GetComponent<Image>().color = new Color(1,0.9f,0,1f);
            }
        }

        // pour deverrouiller la suite de la BD
        if (Int32.Parse(scoreLine[325]) == 1)
            changeChapter.SetActive(true);
    }

    //méthodes appelées lors d'un event**************

    public void GoToWorld(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    // pour changer le temps d'un nv
    private static void lineChanger(int newValue, string fileName, int line_to_edit)
    {
        String[] arrLine = File.ReadAllLines(fileName);
        // line_to_edit is 1-based. So the call in Start with i*30 + 26 writes index i*30 + 25, the
        // score line of world i. The whole file is rewritten.
        arrLine[line_to_edit - 1] = newValue.ToString("0");
        File.WriteAllLines(fileName, arrLine);
    }

    //méthodes appelées à chaque frame**************
    void Update()
    {
        // retour au menu principal avec esc 
        if (Input.GetKeyUp(KeyCode.Escape) || Input.GetButtonUp("Cancel"))
            SceneManager.LoadScene(0);

        // pour lancer le niveau non affiché dans la délimitation
        if((Input.GetKeyUp(KeyCode.Q) || Input.GetButtonUp("Run")))
        {
            // totalité des mondes tant que le dernier lvl est fini
            if (_worldActive <= 10 && Int32.Parse(scoreLine[(_worldActive + 9) * 30 + 25]) == 1)
                DestinationButton(buttonList[_worldActive + 9]);
                
            // uniquement le monde mario galaxy
            else if (_worldActive > 10 && Int32.Parse(scoreLine[20 * 30 + 25]) == 1)
                DestinationButton(buttonList[20]);
        }
        
        // retour au monde d'en face avec d
        if ((Input.GetKeyUp(KeyCode.D) || Input.GetButtonUp("Return")))
        {
            // The button named n is buttonList[n - 1]. D from n in 11–20 selects world n - 10, and
            // above 20 it selects world 11. Q goes from n ≤ 10 to world n + 10, but only when that
            // world's score line is exactly 1.
            if (_worldActive - 10 > 0)
            {
                if (_worldActive > 20)
                    DestinationButton(buttonList[10]);
                else
                    DestinationButton(buttonList[_worldActive - 11]);
            }
        }

        // si on change de monde
        GameObject selectedObject = EventSystem.current.currentSelectedGameObject;
        // The panel only refreshes when the selection moves to an object whose name parses as an
        // int. With any other name, the last world stays shown.
        if (selectedObject != null && Int32.TryParse(selectedObject.name, out int worldSelected) && worldSelected != _worldActive)
        {
            _worldActive = worldSelected;
            // The name n reads save block n - 1, so a name of 0 or below would index before the
            // array.
            int levelsCleared = Int32.Parse(scoreLine[(_worldActive - 1)*30+26]);
            int FCcounter = Int32.Parse(scoreLine[(_worldActive - 1)*30+27]);
            
            // affiche son nom
            titleText.text = nameLine[574+_worldActive];
            // The title above comes from _LevelNames.txt index 574 + n. For example, world 3 reads
            // index 577.
            worldThumbnail.sprite = thumbnailList[_worldActive-1];
            
            // si le joueur n'a pas cliqué sur tous les lvs principaux, affiche le nb de lvs finis
            if (levelsCleared < levelsToClear)
            {
                // Until levelsToClear is reached, the panel is translucent white whatever the FC
                // counter is.
                worldBG.GetComponent<Image>().color = new Color(1, 1, 1, 0.3f);
                titleBG.GetComponent<Image>().color = new Color(1, 1, 1, 0.8f);
                infosBG.GetComponent<Image>().color = new Color(1, 1, 1, 0.8f);
                
                completedText.text = "Levels cleared : " + levelsCleared.ToString("0") + "/" + levelsToClear.ToString("0");
                scoreText.text = "World score : " + FCcounter.ToString("0");
            }

            // sinon, affiche le nb de fc trouvés
            else
            {
                // The "/25" total is fixed text and does not follow levelsToClear.
                completedText.text = "Levels cleared : " + levelsCleared.ToString("0") + "/25";
                
                // These are the same thresholds and colours as the buttons in Start, with alpha
                // 0.3 for the background and 0.8 for the title and info panels.
                if (FCcounter < scoreLimit_1)
                {
                    worldBG.GetComponent<Image>().color = new Color(0, 1, 0, 0.3f);
                    titleBG.GetComponent<Image>().color = new Color(0, 1, 0, 0.8f);
                    infosBG.GetComponent<Image>().color = new Color(0, 1, 0, 0.8f);
                    
                    scoreText.text = "World score : " + FCcounter.ToString("0") + "/" + scoreLimit_1.ToString("0");
                }
                
                else if (FCcounter < scoreLimit_2)
                {
                    worldBG.GetComponent<Image>().color = new Color(0.6f, 0, 0, 0.3f);
                    titleBG.GetComponent<Image>().color = new Color(0.6f, 0, 0, 0.8f);
                    infosBG.GetComponent<Image>().color = new Color(0.6f, 0, 0, 0.8f);

                    scoreText.text = "World score : " + FCcounter.ToString("0") + "/" + scoreLimit_2.ToString("0");
                }
                
                else
                {
                    // From scoreLimit_2 upward, the target shown is scoreLimit_3, even once it is
                    // reached.
                    scoreText.text = "World score : " + FCcounter.ToString("0") + "/" + scoreLimit_3.ToString("0");
                
                    if (FCcounter < scoreLimit_3)
                    {
                        worldBG.GetComponent<Image>().color = new Color(0.6f, 0.6f, 0.7f, 0.3f);
                        titleBG.GetComponent<Image>().color = new Color(0.6f, 0.6f, 0.7f, 0.8f);
                        infosBG.GetComponent<Image>().color = new Color(0.6f, 0.6f, 0.7f, 0.8f);
                    }
                    else
                    {                               
                        worldBG.GetComponent<Image>().color = new Color(1, 0.9f, 0, 0.3f);
                        titleBG.GetComponent<Image>().color = new Color(1, 0.9f, 0, 0.8f);
                        infosBG.GetComponent<Image>().color = new Color(1, 0.9f, 0, 0.8f);
                    }
                }
            }
        }
    }
    
    // transforme un Button gameObject (destinationButton) en select gameObject
    public void DestinationButton(Button destinationButton)
    {
        // The selected button becomes currentSelectedGameObject, so the next Update refreshes the
        // panel for it.
        destinationButton.Select();
    }
}
