/*
 * Builds one world's level-select screen from six line-based text files, read by relative path
 * from the working directory. In each per-level file a world owns a block of 30 lines, one per
 * level. Start reads all six files once and tints each level button by comparing the saved best
 * time with up to three target times. It then totals cleared levels and a score, shows both, and
 * writes them back into the save file. Update watches the UI selection and refills the detail
 * panel from the arrays Start loaded, so Start must run first.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.IO;
using UnityEngine.SceneManagement;


public class LevelSelect : MonoBehaviour
{
    /// <summary>
    /// Level buttons in level order; button i reads line (worldID - 1) * 30 + i of each per-level
    /// file.
    /// </summary>
    public List<GameObject> buttonList = new List<GameObject>();
    /// <summary>
    /// Banner sprites indexed 0 to 4: no time, slower than the first target, beat the first target,
    /// beat expert, beat ultimate.
    /// </summary>
    public List<Sprite> bannerspriteList = new List<Sprite>();
    /// <summary>
    /// Indexed by the difficulty file's value minus one, so that file holds 1-based numbers.
    /// </summary>
    public List<Sprite> difficultyPinsList = new List<Sprite>();

    [SerializeField] private TextMeshProUGUI titleText;
    [SerializeField] private TextMeshProUGUI levelCompletedText;
    [SerializeField] private TextMeshProUGUI scoreText;

    [SerializeField] private Image bgLevel;

    [SerializeField] private TextMeshProUGUI nameLevel;

    [SerializeField] private Image difficultyPin;
    [SerializeField] private TextMeshProUGUI pbLevel;
    [SerializeField] private TextMeshProUGUI ttbLevel;
    [SerializeField] private TextMeshProUGUI ttbeLevel;
    [SerializeField] private Image ttbuBG;
    [SerializeField] private Image ttbuClock;
    [SerializeField] private TextMeshProUGUI ttbuLevel;

    /// <summary>
    /// 1-based world number; world 2 starts at line index 30 in the per-level files.
    /// </summary>
    public int worldID;
    public int levelsToClear;
    /// <summary>
    /// Score thresholds, checked in ascending order once enough levels are cleared; the display
    /// shows the first one not yet reached.
    /// </summary>
    public int scoreLimit_1;
    public int scoreLimit_2;
    public int scoreLimit_3;

    /// <summary>
    /// Level number of the panel now shown; 0 matches no level button name, so the first selection
    /// always fills the panel.
    /// </summary>
    private int _levelActive;
    /// <summary>
    /// These arrays are loaded once in Start and read again by Update; pbLine is not reloaded after
    /// Start writes the save file.
    /// </summary>
    private string[] levelLine;
    private string[] difficultyLine;
    private string[] pbLine;
    private string[] ttbLine;
    private string[] ttbeLine;
    private string[] ttbuLine;

    // Start is called before the first frame update
    void Start()
    {
        _levelActive = 0;

        string fileNameLevels = "_LevelNames.txt";
        string fileNameDifficulty = "_LevelDifficulty.txt";
        string fileDataHolder = "_SaveTime.txt";
        string fileNameTTB = "_TimeToBeat.txt";
        string fileNameTTBE = "_TimeToBeatExpert.txt";
        string fileNameTTBU = "_TimeToBeatUltimate.txt";

        // Any missing file throws here, before any button is coloured.
        levelLine = File.ReadAllLines(fileNameLevels);
        difficultyLine = File.ReadAllLines(fileNameDifficulty);
        pbLine = File.ReadAllLines(fileDataHolder);
        ttbLine = File.ReadAllLines(fileNameTTB);
        ttbeLine = File.ReadAllLines(fileNameTTBE);
        ttbuLine = File.ReadAllLines(fileNameTTBU);

        int levelCleared = 0;
        int scoreCalculator = 0;

        //Color buttons depending on our performance
        for (int i = 0; i < buttonList.Count; i++)
        {
            // Times compare as lower-is-better: a best time at or below a target counts as beating
            // it.
            string pbTime = pbLine[(worldID - 1) * 30 + i];
            string ttbTime = ttbLine[(worldID - 1) * 30 + i];
            string ttbeTime = ttbeLine[(worldID - 1) * 30 + i];
            string ttbuTime = ttbuLine[(worldID - 1) * 30 + i];


            //If there is no time to beat available, they will be colored as "Coming soon..."
            if (ttbTime == "")
            {
                //Grey
                buttonList[i].GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
                // Levels without a target time are neither counted as cleared nor scored.
                continue;
            }
            else if (pbTime == "")
            {
                //Clear Violet
                buttonList[i].GetComponent<Image>().color = new Color(1f, 0.9f, 1f, 1f);
                continue;
            }
            // Only levels with both a target time and a saved best time reach this count.
            levelCleared += 1;

            //If our pb is greater than the expected time, it will be colored "Hot fire"
            if (float.Parse(pbTime) > float.Parse(ttbTime))
            {
                //Hot Fire
                buttonList[i].GetComponent<Image>().color = new Color(0f, 0.7f, 0f, 1f);
                // Missing the first target still earns 1 point.
                scoreCalculator += 1;
                continue;
            }
            else //Otherwise it will be colored depending on the best time beaten
            {
                // This test always holds in the else branch; the checks below stack, each
                // overwriting the colour, so the last one met wins and the points add up: beating
                // all three targets gives 2 + 3 + 5 = 10, beating only the first two gives 5.
                if (float.Parse(pbTime) <= float.Parse(ttbTime))
                {
                    //Txic Red
                    buttonList[i].GetComponent<Image>().color = new Color(0.4f, 0f, 0f, 1f);

                    scoreCalculator += 2;
                }
                if (float.Parse(pbTime) <= float.Parse(ttbeTime))
                {
                    //Silver Blue
                    buttonList[i].GetComponent<Image>().color = new Color(0.6f, 0.6f, 0.7f, 1f);
                    scoreCalculator += 3;
                }
                // An empty ultimate time means the level has no ultimate tier, and the
                // short-circuit skips parsing it.
                if (ttbuTime != "" && float.Parse(pbTime) <= float.Parse(ttbuTime))
                {
                    //Golden
                    buttonList[i].GetComponent<Image>().color = new Color(0.9f, 0.8f, 0f, 1f);
                    scoreCalculator += 5;
                }
            }
        }

        titleText.text = levelLine[574 + worldID];
        // Below the required clear count, the score is always shown against the first limit.
        if (levelCleared < levelsToClear)
        {
            levelCompletedText.text = "Levels : " + levelCleared.ToString("0") + "/" + levelsToClear.ToString("0");
            scoreText.text = "Score : " + scoreCalculator.ToString("0") + "/" + scoreLimit_1.ToString("0");
        }
        else
        {
            levelCompletedText.text = "Levels : " + levelCleared.ToString("0") + "/25";
            // Example: with limits 30, 60, 90 and a score of 45, the text reads Score : 45/60; at
            // 90 or more it shows the third limit.
            if (scoreCalculator < scoreLimit_1)
            {
                scoreText.text = "Score : " + scoreCalculator.ToString("0") + "/" + scoreLimit_1.ToString("0");
            }
            else if (scoreCalculator < scoreLimit_2)
            {
                scoreText.text = "Score : " + scoreCalculator.ToString("0") + "/" + scoreLimit_2.ToString("0");
            }
            else
            {
                scoreText.text = "Score : " + scoreCalculator.ToString("0") + "/" + scoreLimit_3.ToString("0");
            }
        }

        //We unlock the next World and save the completion state for this world in the save memory
        lineChanger(1, "_SaveTime.txt", ((worldID - 1) * 30) + 26);
        // lineChanger takes 1-based lines, so offsets 26 to 28 land on 0-based indices 25 to 27 of
        // this world's block; each call rereads and rewrites the whole file.
        lineChanger(levelCleared, "_SaveTime.txt", ((worldID - 1) * 30) + 27);
        lineChanger(scoreCalculator, "_SaveTime.txt", ((worldID - 1) * 30) + 28);
    }

    /// <summary>
    /// Loads the named scene in single mode, replacing this screen.
    /// </summary>
    public void GoToLevel(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    //Writes a value on the given line (1-based) of a save file
    static void lineChanger(int newValue, string fileName, int line_to_edit)
    {

        // The file must already hold at least line_to_edit lines, or the assignment below throws;
        // every other line is written back unchanged.
        string[] arrLine = File.ReadAllLines(fileName);
        arrLine[line_to_edit - 1] = newValue.ToString("0");
        File.WriteAllLines(fileName, arrLine);
    }

    private void Update()
    {
        // Escape or the Cancel input leaves for WorldSelect; the rest of this frame still runs.
        if (Input.GetKeyUp(KeyCode.Escape) || Input.GetButtonUp("Cancel"))
        {
            SceneManager.LoadScene("WorldSelect");
        }

        GameObject selectedObject = EventSystem.current.currentSelectedGameObject;
        // Every selectable object's name must parse as a 1-based level number; the panel refreshes
        // only when the selection moves to another level, not every frame.
        if (selectedObject != null && int.Parse(selectedObject.name) != _levelActive)
        {
            _levelActive = int.Parse(selectedObject.name);

            // Level 5 of world 2 reads index 30 + 4 = 34.
            string levelDifficulty = difficultyLine[((worldID - 1) * 30) + (_levelActive - 1)];
            string personalBestTime = pbLine[((worldID - 1) * 30) + (_levelActive - 1)];
            string timeToBeat = ttbLine[((worldID - 1) * 30) + (_levelActive - 1)];
            string timeToBeatExpert = ttbeLine[((worldID - 1) * 30) + (_levelActive - 1)];
            string timeToBeatUltimate = ttbuLine[((worldID - 1) * 30) + (_levelActive - 1)];

            // Level names use 25 lines per world rather than 30, so level 5 of world 2 is name
            // index 29.
            nameLevel.text = levelLine[((worldID - 1) * 25) + (_levelActive - 1)];
            pbLevel.text = personalBestTime;
            ttbLevel.text = timeToBeat;
            ttbeLevel.text = timeToBeatExpert;
            ttbuLevel.text = timeToBeatUltimate;

            // The cases run from no time up to the best tier; the ultimate clock and its text stay
            // fully transparent unless the best time beats the expert target.
            if (personalBestTime == "")
            {
                //No pins (medal or trophy depending on the time) 
                bgLevel.GetComponent<Image>().color = new Color(0.8f, 0.8f, 0.8f, 1f);
                bgLevel.sprite = bannerspriteList[0];
                ttbuBG.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
                ttbuClock.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
                ttbuLevel.color = new Color(0f, 0f, 0f, 0f);
            }
            else if (float.Parse(personalBestTime) > float.Parse(timeToBeat))
            {
                //Pin 1 (hot fire)
                bgLevel.GetComponent<Image>().color = new Color(0f, 0.7f, 0f, 1f);
                bgLevel.sprite = bannerspriteList[1];
                ttbuBG.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
                ttbuClock.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
                ttbuLevel.color = new Color(0f, 0f, 0f, 0f);
            }
            else if (float.Parse(personalBestTime) > float.Parse(timeToBeatExpert))
            {
                //Pin 2 (ttb)
                bgLevel.GetComponent<Image>().color = new Color(0.4f, 0f, 0f, 1f);
                bgLevel.sprite = bannerspriteList[2];
                ttbuBG.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
                ttbuClock.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
                ttbuLevel.color = new Color(0f, 0f, 0f, 0f);
            }
            else
            {
                //Replace the Ultimate medal by a clock (representing the ttbu time itself)
                ttbuBG.GetComponent<Image>().color = new Color(0.9f, 0.6f, 0f, 1f);
                ttbuClock.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                ttbuLevel.color = new Color(0f, 0f, 0f, 1f);
                // An empty ultimate time caps the banner at expert, and the short-circuit stops it
                // from being parsed.
                if (timeToBeatUltimate == "" || float.Parse(personalBestTime) > float.Parse(timeToBeatUltimate))
                {
                    //Pin 3 (expert)
                    bgLevel.GetComponent<Image>().color = new Color(0.6f, 0.6f, 0.7f, 1f);
                    bgLevel.sprite = bannerspriteList[3];
                }
                else
                {
                    //Pin 4 (ultima)
                    bgLevel.GetComponent<Image>().color = new Color(0.9f, 0.8f, 0f, 1f);
                    bgLevel.sprite = bannerspriteList[4];
                }
            }

            //Display the color of the pin depending on the level's difficulty
            difficultyPin.sprite = difficultyPinsList[int.Parse(levelDifficulty) - 1];
        }

    }

}
