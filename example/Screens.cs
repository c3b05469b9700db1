// Les écrans du jeu, construits comme leurs scènes les tiendraient : un écran par méthode.
// L'exemple et les tests passent par ici.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Screens
{
    //VARIABLES**************************************************************************

    // valeurs de l'inspecteur, les mêmes dans toutes les scènes
    public const int LevelsToClear = 20;
    public const int ScoreLimit1 = 50;
    public const int ScoreLimit2 = 125;
    public const int ScoreLimit3 = 250;
    public const int SceneToGo = -1;

    public const int Worlds = 21;
    public const int LevelsPerWorld = 25;

    // durée d'une frame, exacte en virgule flottante
    public const float Frame = 1 / 64f;

    //MÉTHODES**************************************************************************

    // ordre du build : menu principal, sélection des niveaux du monde w à l'index w, sélection des mondes, niveaux "w-l"
    public static string[] BuildOrder()
    {
        List<string> scenes = new List<string> { "MainMenu" };
        for (int world = 1; world <= Worlds; world++)
            scenes.Add("LevelSelect" + world);
        scenes.Add("WorldSelect");
        for (int world = 1; world <= Worlds; world++)
            for (int level = 1; level <= LevelsPerWorld; level++)
                scenes.Add(world + "-" + level);
        return scenes.ToArray();
    }

    // démarre le jeu sur cette scène ; chaque scène chargée ensuite est construite ici
    public static void Open(string sceneName)
    {
        Engine.Reset(BuildOrder());
        Engine.SceneLoaded += Build;
        SceneManager.LoadScene(sceneName);
    }

    private static void Build(Scene scene)
    {
        if (scene.name == "WorldSelect")
            BuildWorldSelect();
        else if (scene.name.StartsWith("LevelSelect"))
            BuildLevelSelect(scene.buildIndex);
        else if (scene.name.Contains('-'))
            BuildLevel();
    }

    // sélection des mondes : les boutons "1" à "21", leurs vignettes, les textes et panneaux d'infos
    public static CircleColor BuildWorldSelect()
    {
        CircleColor circle = new GameObject("WorldSelect").AddComponent<CircleColor>();
        for (int world = 1; world <= Worlds; world++)
        {
            GameObject button = NewButton(world.ToString());
            circle.buttonList.Add(button.GetComponent<Button>());
            circle.buttonListActive.Add(button);
            circle.thumbnailList.Add(new Sprite { name = "thumbnail " + world });
        }
        Serialize<TextMeshProUGUI>(circle, null, "titleText", "completedText", "scoreText");
        Serialize<Image>(circle, null, "worldBG", "titleBG", "infosBG", "worldThumbnail");
        circle.changeChapter = New<Image>("changeChapter", null).gameObject;
        circle.changeChapter.SetActive(false);

        circle.levelsToClear = LevelsToClear;
        circle.scoreLimit_1 = ScoreLimit1;
        circle.scoreLimit_2 = ScoreLimit2;
        circle.scoreLimit_3 = ScoreLimit3;
        circle.buttonList[0].Select();
        return circle;
    }

    // sélection des niveaux d'un monde : les boutons "1" à "25", bannières, pastilles de difficulté et infos
    public static LevelSelect BuildLevelSelect(int world)
    {
        LevelSelect select = new GameObject("LevelSelect").AddComponent<LevelSelect>();
        for (int level = 1; level <= LevelsPerWorld; level++)
            select.buttonList.Add(NewButton(level.ToString()));
        for (int tier = 0; tier < 5; tier++)
            select.bannerspriteList.Add(new Sprite { name = "banner " + tier });
        for (int difficulty = 1; difficulty <= 5; difficulty++)
            select.difficultyPinsList.Add(new Sprite { name = "pin " + difficulty });
        Serialize<TextMeshProUGUI>(select, null, "titleText", "levelCompletedText", "scoreText", "nameLevel", "pbLevel", "ttbLevel", "ttbeLevel", "ttbuLevel");
        Serialize<Image>(select, null, "bgLevel", "difficultyPin", "ttbuBG", "ttbuClock");

        select.worldID = world;
        select.levelsToClear = LevelsToClear;
        select.scoreLimit_1 = ScoreLimit1;
        select.scoreLimit_2 = ScoreLimit2;
        select.scoreLimit_3 = ScoreLimit3;
        select.buttonList[0].GetComponent<Button>().Select();
        return select;
    }

    // un niveau : le joueur, l'overlay et son chrono, l'arrivée et son écran de fin (caché)
    public static Finish BuildLevel()
    {
        GameObject player = new GameObject("Player") { tag = "Player" };
        Rigidbody2D body = player.AddComponent<Rigidbody2D>();
        player.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "player" };
        player.AddComponent<Collider2D>();

        GameObject overlay = new GameObject("overlayLevel");
        TimerUI timer = overlay.AddComponent<TimerUI>();
        Serialize<TextMeshProUGUI>(timer, overlay.transform, "timerText");

        Finish finish = new GameObject("Finish").AddComponent<Finish>();
        finish.endMenu = New<Image>("endMenu", null).gameObject;
        finish.endMenu.SetActive(false);
        Serialize<TextMeshProUGUI>(finish, finish.endMenu.transform, "timeText", "leftTimeText", "rightTimeText", "pbTimeText");
        Serialize<Image>(finish, finish.endMenu.transform, "timeBG", "leftTimeBG", "rightTimeBG", "leftArrow", "rightArrow", "pbTimeBG");

        finish.overlayLevel = overlay;
        finish.RBList.Add(body);
        finish.SpriteList.Add(new Sprite { name = "player win" });
        finish.sceneToGo = SceneToGo;
        finish.TUI = timer;
        return finish;
    }

    // charge le niveau demandé, puis fait tourner des frames pendant seconds de temps de jeu
    public static void PlayLevel(float seconds)
    {
        Engine.RunFrame(0);
        for (float played = 0; played < seconds; played += Frame)
            Engine.RunFrame(Math.Min(Frame, seconds - played));
    }

    // le joueur entre dans l'arrivée
    public static void ReachFinish()
    {
        Engine.TriggerEnter2D(Engine.Find("Finish"), Engine.Find("Player").GetComponent<Collider2D>());
    }

    // le joueur se déplace sur ce bouton, puis une frame passe
    public static void Select(int button)
    {
        Engine.Find(button.ToString()).GetComponent<Button>().Select();
        Engine.RunFrame(Frame);
    }

    // le joueur relâche une touche (KeyCode) ou un bouton (son nom), puis une frame passe
    public static void Release(object keyOrButton)
    {
        Engine.Release(keyOrButton);
        Engine.RunFrame(Frame);
    }

    // l'écran tel que le joueur le voit : chaque objet qui a un texte ou une couleur, par son nom
    public static void Print()
    {
        foreach (GameObject shown in Engine.Objects)
        {
            TextMeshProUGUI text = shown.GetComponent<TextMeshProUGUI>();
            Image image = shown.GetComponent<Image>();
            if (text == null && image == null)
                continue;

            string look;
            if (!shown.activeInHierarchy)
                look = "hidden";
            else if (text != null)
                look = text.text + (text.color == Color.white ? "" : " " + text.color);
            else
                look = image.color + (image.sprite == null ? "" : " " + image.sprite.name);
            Console.WriteLine(shown.name + ": " + look);
        }
    }

    private static GameObject NewButton(string name)
    {
        GameObject button = New<Image>(name, null).gameObject;
        button.AddComponent<Button>();
        return button;
    }

    private static T New<T>(string name, Transform parent) where T : Component, new()
    {
        GameObject created = new GameObject(name);
        created.transform.parent = parent;
        return created.AddComponent<T>();
    }

    // crée un objet par champ du script, du nom du champ, et l'y range comme le fait la scène
    private static void Serialize<T>(MonoBehaviour script, Transform parent, params string[] fields) where T : Component, new()
    {
        foreach (string field in fields)
            Engine.SetField(script, field, New<T>(field, parent));
    }
}
