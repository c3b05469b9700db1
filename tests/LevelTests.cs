using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Host
{
    //CHRONO****************************************************************************

    [Fact]
    public void TimerCountsAndShowsTheLevelTime()
    {
        // The first frame loads 1-1 and runs TimerUI.Start before its Update, so the counter
        // starts from zero. The sum 0.5 + 0.25 is exact in float, so the equality check holds.
        Screens.Open("1-1");
        Engine.RunFrame(0.5f);
        Engine.RunFrame(0.25f);

        Assert.Equal(0.75f, Find<TimerUI>("overlayLevel").elapsedTime);
        Assert.Equal("0.75", Text("timerText"));
    }

    //ARRIVÉE****************************************************************************

    [Fact]
    public void FinishSavesTheTimeAndShowsItsTier()
    {
        Screens.Open("LevelSelect1");
        Engine.RunFrame(Screens.Frame);
        Find<LevelSelect>("LevelSelect").GoToLevel("1-3");
        // PlayLevel loads the scene with a zero-length frame, then 2560 frames of 1/64 s reach
        // exactly 40 s.
        Screens.PlayLevel(40);
        Screens.ReachFinish();

        Assert.Equal("40.00", Text("timeText"));
        Assert.Equal(new Color(0.6f, 0.6f, 0.7f, 1), ColorOf("timeBG"));
        // A 40 s run lies between the 45 and 30 of level 1-3, and the end menu is expected to show
        // one of these values on each side.
        Assert.Equal("45", Text("leftTimeText"));
        Assert.Equal("30", Text("rightTimeText"));
        Assert.Equal("40.00", Saved(2));
        Assert.Equal(new Color(0.4f, 0.8f, 1, 1), ColorOf("pbTimeBG"));
        Assert.True(Engine.Find("endMenu").activeInHierarchy);
        Assert.False(Engine.Find("overlayLevel").activeInHierarchy);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, Find<Rigidbody2D>("Player").constraints);
        Assert.Equal("player win", Find<SpriteRenderer>("Player").sprite.name);

        // With sceneToGo left at -1, Space is expected to lead to the next level, 1-4.
        Engine.Press(KeyCode.Space);
        Engine.RunFrame(Screens.Frame);
        Assert.Equal("1-4", ActiveScene());
    }

    // un temps égal à un temps à battre le bat
    [Theory]
    [InlineData(60, 0.4f, 0, 0)]
    [InlineData(45, 0.6f, 0.6f, 0.7f)]
    [InlineData(30, 0.9f, 0.8f, 0)]
    public void FinishCountsATimeEqualToATimeToBeatAsBeaten(float seconds, float red, float green, float blue)
    {
        // Runs of exactly 60, 45 and 30 s each reach the matching time to beat of 1-3, so each row
        // expects that tier's colour.
        Screens.Open("1-3");
        Screens.PlayLevel(seconds);
        Screens.ReachFinish();

        Assert.Equal(new Color(red, green, blue, 1), ColorOf("timeBG"));
    }

    // sans temps ultime, l'expert est le plus haut palier, et le temps est sauvé
    [Fact]
    public void FinishWithoutAnUltimateTimeShowsTheExpertTierAndSaves()
    {
        Save(2, "", "_TimeToBeatUltimate.txt");
        Screens.Open("1-3");
        Screens.PlayLevel(20);
        Screens.ReachFinish();

        Assert.Equal(new Color(0.6f, 0.6f, 0.7f, 1), ColorOf("timeBG"));
        Assert.Equal("20.00", Saved(2));
        Assert.False(Engine.Find("overlayLevel").activeInHierarchy);
    }

    [Fact]
    public void FinishKeepsABetterSavedTimeAndShowsIt()
    {
        // The saved 40.00 beats the 61 s run. The tier falls below 60, the saved time and the pb
        // text stay 40.00, and the pb background stays white instead of taking the new-record
        // colour.
        Save(2, "40.00");
        Screens.Open("1-3");
        Screens.PlayLevel(61);
        Screens.ReachFinish();

        Assert.Equal(new Color(0, 0.7f, 0, 1), ColorOf("timeBG"));
        Assert.Equal("40.00", Text("pbTimeText"));
        Assert.Equal(Color.white, ColorOf("pbTimeBG"));
        Assert.Equal("40.00", Saved(2));

        // Run reloads the same level, and the rebuilt scene has its end menu hidden again.
        Engine.Press("Run");
        Engine.RunFrame(Screens.Frame);
        Assert.Equal("1-3", ActiveScene());
        Assert.False(Engine.Find("endMenu").activeInHierarchy);
    }

    [Fact]
    public void FinishJumpGoesToTheSceneSetInTheInspector()
    {
        Screens.Open("1-3");
        Screens.PlayLevel(40);
        // This is set after PlayLevel because Finish only exists once the level has been built.
        // Build index 0 is MainMenu.
        Find<Finish>("Finish").sceneToGo = 0;
        Screens.ReachFinish();
        Engine.Press("Jump");
        Engine.RunFrame(Screens.Frame);

        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void FinishEscapeGoesBackToTheLevelSelectBeforeAnyWin()
    {
        Screens.Open("2-3");
        Screens.PlayLevel(1);
        Screens.Release(KeyCode.Escape);

        Assert.Equal("LevelSelect2", ActiveScene());
        Assert.Equal("", Saved(32));
    }

    //SORTIE SECRÈTE*********************************************************************

    // 999.99 ne remplace pas un meilleur temps
    [Theory]
    [InlineData("", "999.99")]
    [InlineData("50.00", "50.00")]
    public void SecretExitSavesAndLeavesAfterItsCooldown(string saved, string expected)
    {
        Save(1, saved);
        Screens.Open("1-2");
        Engine.RunFrame(Screens.Frame);
        // The exit is created after the frame that builds 1-2, so it belongs to that scene. With a
        // 1 s cooldown nothing happens at 0.5 s; the save and the move to 1-3 come only once the
        // clock passes 1 s.
        FinishSecret secret = new GameObject("FinishSecret").AddComponent<FinishSecret>();
        secret.winCooldown = 1;
        secret.sceneToGo = Screens.SceneToGo;
        Engine.TriggerEnter2D(secret.gameObject, Find<Collider2D>("Player"));

        Engine.RunFrame(0.5f);
        Assert.Equal(saved, Saved(1));
        Assert.Equal("1-2", ActiveScene());

        Engine.RunFrame(0.6f);
        Assert.Equal(expected, Saved(1));
        Assert.Equal("1-3", ActiveScene());
    }

    //MORT*******************************************************************************

    [Fact]
    public void DeathFreezesThePlayerThenReloadsAfterItsCooldown()
    {
        Screens.Open("1-1");
        Engine.RunFrame(Screens.Frame);
        KillPlayer spikes = new GameObject("Spikes").AddComponent<KillPlayer>();
        spikes.RBList.Add(Find<Rigidbody2D>("Player"));
        spikes.SpriteList.Add(new Sprite { name = "player dead" });
        spikes.deathCooldown = 1;
        // The freeze and the dead sprite are applied within the trigger call itself. The reload
        // after the 1 s cooldown rebuilds 1-1 without Spikes and with a new, unfrozen Player.
        Engine.TriggerEnter2D(spikes.gameObject, Find<Collider2D>("Player"));

        Assert.Equal(RigidbodyConstraints2D.FreezeAll, Find<Rigidbody2D>("Player").constraints);
        Assert.Equal("player dead", Find<SpriteRenderer>("Player").sprite.name);

        Engine.RunFrame(0.5f);
        Assert.NotNull(Engine.Find("Spikes"));

        Engine.RunFrame(0.6f);
        Assert.Null(Engine.Find("Spikes"));
        Assert.Equal("1-1", ActiveScene());
        Assert.Equal(RigidbodyConstraints2D.None, Find<Rigidbody2D>("Player").constraints);
    }

    //SUIVEUR****************************************************************************

    [Fact]
    public void FollowerMovesTowardThePlayerOnlyWithinItsRadiusAndWhilePlayerIsFree()
    {
        Rigidbody2D player = new GameObject("Player").AddComponent<Rigidbody2D>();
        GameObject anima = new GameObject("Anima");
        FollowPlayer follower = anima.AddComponent<FollowPlayer>();
        Engine.SetField(follower, "anima", anima);
        Engine.SetField(follower, "RBPlayer", player);
        Engine.SetField(follower, "speed", 50f);
        Engine.SetField(follower, "detectionRadius", 10f);

        // At distance 5, inside the radius of 10, one frame moves the follower a tenth of the way
        // to (3, 4). With the player at (30, 40) the follower is about 50 away and stays put, and
        // it also stays put while the player is frozen.
        player.transform.position = new Vector3(3, 4, 0);
        Engine.RunFrame(Screens.Frame);
        Assert.Equal(0.3f, anima.transform.position.x, 0.0001f);
        Assert.Equal(0.4f, anima.transform.position.y, 0.0001f);

        player.transform.position = new Vector3(30, 40, 0);
        Engine.RunFrame(Screens.Frame);
        Assert.Equal(0.3f, anima.transform.position.x, 0.0001f);

        player.transform.position = new Vector3(3, 4, 0);
        player.constraints = RigidbodyConstraints2D.FreezeAll;
        Engine.RunFrame(Screens.Frame);
        Assert.Equal(0.3f, anima.transform.position.x, 0.0001f);
    }
}
