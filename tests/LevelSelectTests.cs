using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectTests : Host
{
    /// <summary>
    /// The load only happens at the start of the next RunFrame, which builds the screen and then
    /// runs its Start.
    /// </summary>
    private static void OpenLevelSelect()
    {
        Screens.Open("LevelSelect1");
        Engine.RunFrame(Screens.Frame);
    }

    // un temps égal à un temps à battre le bat ; un niveau sans temps à battre est gris et ne compte pas
    [Fact]
    public void LevelProgressColoursLevelsByTierAndSavesTheWorld()
    {
        // One best time is saved for each of levels 1 to 6, and level 6 then loses its time to
        // beat. Here 60.01 misses the 60 mark while 60.00 reaches it, and the expected totals are
        // four levels and a score of 18.
        string[] bests = { "", "60.01", "60.00", "45.00", "30.00", "10.00" };
        for (int level = 1; level <= bests.Length; level++)
            Save(level - 1, bests[level - 1]);
        Save(5, "", "_TimeToBeat.txt");
        Screens.Open("WorldSelect");
        Engine.RunFrame(Screens.Frame);
        Engine.Find("WorldSelect").GetComponent<CircleColor>().GoToWorld("LevelSelect1");
        Engine.RunFrame(Screens.Frame);

        Assert.Equal(new Color(1, 0.9f, 1, 1), ColorOf("1"));
        Assert.Equal(new Color(0, 0.7f, 0, 1), ColorOf("2"));
        Assert.Equal(new Color(0.4f, 0, 0, 1), ColorOf("3"));
        Assert.Equal(new Color(0.6f, 0.6f, 0.7f, 1), ColorOf("4"));
        Assert.Equal(new Color(0.9f, 0.8f, 0, 1), ColorOf("5"));
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.5f), ColorOf("6"));
        Assert.Equal("World 1", Text("titleText"));
        Assert.Equal("Levels : 4/20", Text("levelCompletedText"));
        Assert.Equal("Score : 18/50", Text("scoreText"));
        Assert.Equal(new[] { "1", "4", "18" }, new[] { Saved(25), Saved(26), Saved(27) });
    }

    [Fact]
    public void LevelProgressCountsOutOf25OnceEnoughLevelsAreCleared()
    {
        // Twenty equal times scoring 100 means 5 points each. Reaching LevelsToClear switches the
        // two denominators to 25 and 125.
        for (int level = 1; level <= Screens.LevelsToClear; level++)
            Save(level - 1, "45.00");
        OpenLevelSelect();

        Assert.Equal("Levels : 20/25", Text("levelCompletedText"));
        Assert.Equal("Score : 100/125", Text("scoreText"));
    }

    // l'horloge ultime n'apparaît qu'à partir du palier expert ; sans temps ultime, l'expert est le plus haut
    [Fact]
    public void LevelInfoShowsTheSelectedLevelAndItsBestTier()
    {
        Save(3, "40.00");
        Save(3, "2", "_LevelDifficulty.txt");
        Save(1, "50.00");
        Save(4, "20.00");
        Save(4, "", "_TimeToBeatUltimate.txt");
        OpenLevelSelect();

        // Level 4 at 40.00 sits under its 45 and above its 30, which gives banner 3, the expert
        // colour and a visible clock. Level 2 at 50.00 drops to banner 2 with a transparent clock,
        // and level 5 at 20.00 has no ultimate time, so it stays at banner 3 with the first pin.
        Screens.Select(4);
        Assert.Equal("1-4", Text("nameLevel"));
        Assert.Equal("40.00", Text("pbLevel"));
        Assert.Equal("60", Text("ttbLevel"));
        Assert.Equal("45", Text("ttbeLevel"));
        Assert.Equal("30", Text("ttbuLevel"));
        Assert.Equal("banner 3", Find<Image>("bgLevel").sprite.name);
        Assert.Equal(new Color(0.6f, 0.6f, 0.7f, 1), ColorOf("bgLevel"));
        Assert.Equal(Color.white, ColorOf("ttbuClock"));
        Assert.Equal("pin 2", Find<Image>("difficultyPin").sprite.name);

        Screens.Select(2);
        Assert.Equal("banner 2", Find<Image>("bgLevel").sprite.name);
        Assert.Equal(new Color(0, 0, 0, 0), ColorOf("ttbuClock"));

        Screens.Select(5);
        Assert.Equal("banner 3", Find<Image>("bgLevel").sprite.name);
        Assert.Equal("pin 1", Find<Image>("difficultyPin").sprite.name);

        Screens.Release(KeyCode.Escape);
        Assert.Equal("WorldSelect", ActiveScene());
    }
}
