using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DecorTests : Host
{
    // sinus et cosinus du temps, depuis (1, 2) : le long de y, de x (xAxis), ou en cercle (circle)
    [Theory]
    [InlineData(false, false, 0, 1, 0)]
    [InlineData(true, false, 1, 0, 0)]
    [InlineData(false, true, 1, 0, 1)]
    [InlineData(true, true, 1, 0, -1)]
    public void LevitationMovesAroundTheStartOnASineOfTime(bool xAxis, bool circle, float xSine, float ySine, float yCosine)
    {
        GameObject anima = new GameObject("Anima");
        anima.transform.position = new Vector3(1, 2, 0);
        LevitateAnimation levitate = anima.AddComponent<LevitateAnimation>();
        Engine.SetField(levitate, "anima", anima);
        Engine.SetField(levitate, "speed", 1f);
        Engine.SetField(levitate, "amplitude", 2f);
        Engine.SetField(levitate, "xAxis", xAxis);
        Engine.SetField(levitate, "circle", circle);

        // Host resets the clock to zero, so this frame puts Time.time at 0.5. With amplitude 2 the
        // expected sine offset is 2·sin(0.5) ≈ 0.959 and the cosine offset is 2·cos(0.5) ≈ 1.755;
        // each data row chooses whether these are added to x, to y, or to both.
        Engine.RunFrame(0.5f);
        float sine = MathF.Sin(0.5f) * 2, cosine = MathF.Cos(0.5f) * 2;
        Assert.Equal(1 + xSine * sine, anima.transform.position.x, 0.0001f);
        Assert.Equal(2 + ySine * sine + yCosine * cosine, anima.transform.position.y, 0.0001f);
    }

    [Fact]
    public void BackgroundsShowTheNextSpriteEveryLatencyAndWrap()
    {
        List<Sprite> sprites = new List<Sprite> { new Sprite { name = "a" }, new Sprite { name = "b" } };
        GameObject canvas = new GameObject("Canvas"), scenery = new GameObject("Scenery");
        BGImageChanger imageChanger = canvas.AddComponent<BGImageChanger>();
        imageChanger.im = canvas.AddComponent<Image>();
        imageChanger.bgSprites = sprites;
        Engine.SetField(imageChanger, "latency", 1f);
        BGSpriteChanger spriteChanger = scenery.AddComponent<BGSpriteChanger>();
        spriteChanger.spr = scenery.AddComponent<SpriteRenderer>();
        spriteChanger.bgSprites = sprites;
        Engine.SetField(spriteChanger, "latency", 1f);

        // Time.time goes 0.6, then 1.2, then 2.3. Before the 1 s latency no sprite is set; after
        // it both changers show index 1, and past 2 s they wrap back to index 0.
        Engine.RunFrame(0.6f);
        Assert.Null(imageChanger.im.sprite);
        Engine.RunFrame(0.6f);
        Assert.Equal("b", imageChanger.im.sprite.name);
        Assert.Equal("b", spriteChanger.spr.sprite.name);
        Engine.RunFrame(1.1f);
        Assert.Equal("a", imageChanger.im.sprite.name);
        Assert.Equal("a", spriteChanger.spr.sprite.name);
    }

    [Fact]
    public void BackgroundScrollsItsTextureBySpeedPerSecond()
    {
        RawImage sky = new GameObject("Sky").AddComponent<RawImage>();
        BGLooping looping = sky.gameObject.AddComponent<BGLooping>();
        Engine.SetField(looping, "_img", sky);
        Engine.SetField(looping, "_x", 10f);
        Engine.SetField(looping, "_y", -5f);

        // A 0.5 s frame at speeds 10 and -5 is expected to shift the uv origin by speed × 0.5 /
        // 100, while the rect keeps the unit size it starts with.
        Engine.RunFrame(0.5f);
        Assert.Equal(0.05f, sky.uvRect.position.x, 0.0001f);
        Assert.Equal(-0.025f, sky.uvRect.position.y, 0.0001f);
        Assert.Equal(1, sky.uvRect.size.x);
    }
}
