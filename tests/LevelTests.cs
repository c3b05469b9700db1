using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Host
{
    //ARRIVÉE****************************************************************************

    [Fact]
    public void FinishSavesTheTimeAndShowsItsTier()
    {
        Screens.Open("1-3");
        Screens.PlayLevel(40);
        Screens.ReachFinish();

        Assert.Equal("40.00", Find<TextMeshProUGUI>("timeText").text);
        Assert.Equal(new Color(0.6f, 0.6f, 0.7f, 1), Find<Image>("timeBG").color);
        Assert.Equal("45", Find<TextMeshProUGUI>("leftTimeText").text);
        Assert.Equal("30", Find<TextMeshProUGUI>("rightTimeText").text);
        Assert.Equal("40.00", Saved(2));
        Assert.Equal(new Color(0.4f, 0.8f, 1, 1), Find<Image>("pbTimeBG").color);
        Assert.True(Engine.Find("endMenu").activeInHierarchy);
        Assert.False(Engine.Find("overlayLevel").activeInHierarchy);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, Find<Rigidbody2D>("Player").constraints);
        Assert.Equal("player win", Find<SpriteRenderer>("Player").sprite.name);

        Engine.Press(KeyCode.Space);
        Engine.RunFrame(Screens.Frame);
        Assert.Equal("1-4", SceneManager.GetActiveScene().name);
    }
}
