/*
 * Tests for the world selection screen that first write save slots and then open the screen. They
 * check tile colours, which worlds are unlocked or shown, the info panel text and keyboard
 * navigation between worlds. Each world uses three slots starting at (world - 1) * 30 + 25 for the
 * unlocked flag, levels cleared and score. For example, world 5 uses slots 145, 146 and 147.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class WorldSelectTests : Host
{
    private static void SaveWorld(int world, int unlocked, int levelsCleared, int score)
    {
        Save((world - 1) * 30 + 25, unlocked.ToString());
        Save((world - 1) * 30 + 26, levelsCleared.ToString());
        Save((world - 1) * 30 + 27, score.ToString());
    }

    /// <summary>
    /// Running a frame after opening lets the screen read the saves; calling this again rereads
    /// them.
    /// </summary>
    private static void OpenWorldSelect()
    {
        Screens.Open("WorldSelect");
        Engine.RunFrame(Screens.Frame);
    }

    // les scores aux limites montent d'un palier ; 5 est débloqué, le 4 ayant 20 niveaux ; 6 reste caché, le 5 en ayant 19
    [Fact]
    public void WorldProgressColoursClearedWorldsAndUnlocksTheNextOnes()
    {
        // scores[i] goes to world i + 1, so world 1 gets 0 and world 4 gets ScoreLimit3.
        int[] scores = { 0, Screens.ScoreLimit1, Screens.ScoreLimit2, Screens.ScoreLimit3 };
        for (int world = 1; world <= 4; world++)
            SaveWorld(world, 1, Screens.LevelsToClear, scores[world - 1]);
        SaveWorld(5, 0, Screens.LevelsToClear - 1, 0);
        OpenWorldSelect();

        Assert.Equal(new Color(0, 1, 0, 1), ColorOf("1"));
        Assert.Equal(new Color(0.6f, 0, 0, 1), ColorOf("2"));
        Assert.Equal(new Color(0.6f, 0.6f, 0.7f, 1), ColorOf("3"));
        Assert.Equal(new Color(1, 0.9f, 0, 1), ColorOf("4"));
        // Slot 4 * 30 + 25 is world 5's unlocked flag, written as 1 by the screen even though the
        // test saved 0.
        Assert.Equal("1", Saved(4 * 30 + 25));
        Assert.True(Engine.Find("5").activeInHierarchy);
        // Slot 5 * 30 + 25 is world 6's flag, which stays 0.
        Assert.Equal("0", Saved(5 * 30 + 25));
        Assert.False(Engine.Find("6").activeInHierarchy);
        Assert.False(Engine.Find("changeChapter").activeInHierarchy);

        // Setting world 11's unlocked flag is what brings the changeChapter object up on the next
        // opening.
        Save(10 * 30 + 25, "1");
        OpenWorldSelect();
        Assert.True(Engine.Find("changeChapter").activeInHierarchy);
    }

    [Fact]
    public void WorldInfoShowsTheSelectedWorldAgainstItsLimit()
    {
        // World 2 is saved with 25 cleared and score 60, which the screen shows as 25/25 and
        // 60/125.
        SaveWorld(2, 1, 25, 60);
        SaveWorld(3, 1, Screens.LevelsToClear, Screens.ScoreLimit2);
        OpenWorldSelect();

        // World 1 has nothing saved, so it shows 0/20 cleared and a score without a limit.
        Assert.Equal("World 1", Text("titleText"));
        Assert.Equal("thumbnail 1", Find<Image>("worldThumbnail").sprite.name);
        Assert.Equal("Levels cleared : 0/20", Text("completedText"));
        Assert.Equal("World score : 0", Text("scoreText"));
        Assert.Equal(new Color(1, 1, 1, 0.8f), ColorOf("titleBG"));

        Screens.Select(2);
        Assert.Equal("World 2", Text("titleText"));
        Assert.Equal("thumbnail 2", Find<Image>("worldThumbnail").sprite.name);
        Assert.Equal("Levels cleared : 25/25", Text("completedText"));
        Assert.Equal("World score : 60/125", Text("scoreText"));
        Assert.Equal(new Color(0.6f, 0, 0, 0.3f), ColorOf("worldBG"));

        Screens.Select(3);
        Assert.Equal("World score : 125/250", Text("scoreText"));
        Assert.Equal(new Color(0.6f, 0.6f, 0.7f, 0.8f), ColorOf("infosBG"));

        // un clic dans le vide, puis un objet qui n'est pas un monde : l'écran garde le monde 3
        EventSystem.current.SetSelectedGameObject(null);
        Engine.RunFrame(Screens.Frame);
        EventSystem.current.SetSelectedGameObject(Engine.Find("changeChapter"));
        Engine.RunFrame(Screens.Frame);
        Assert.Equal("World 3", Text("titleText"));
    }

    // Q ne saute pas vers un monde verrouillé
    [Fact]
    public void WorldNavigationJumpsAcrossToUnlockedWorldsAndBack()
    {
        // Only worlds 12 and 21 are unlocked beyond the first rows, so the jumps land on them.
        SaveWorld(12, 1, 0, 0);
        SaveWorld(21, 1, 0, 0);
        OpenWorldSelect();

        Screens.Release(KeyCode.Q);
        Assert.Equal("1", Selected());
        Screens.Select(2);
        // From world 2, Run goes to 12, Q to 21, Return to 11 and D back to 1.
        Screens.Release("Run");
        Assert.Equal("12", Selected());
        Screens.Release(KeyCode.Q);
        Assert.Equal("21", Selected());
        Screens.Release("Return");
        Assert.Equal("11", Selected());
        Screens.Release(KeyCode.D);
        Assert.Equal("1", Selected());

        Screens.Release(KeyCode.Escape);
        Assert.Equal("MainMenu", ActiveScene());
    }

    /// <summary>
    /// World objects are named by their number, so this returns the selected world as text.
    /// </summary>
    private static string Selected() => EventSystem.current.currentSelectedGameObject.name;
}
