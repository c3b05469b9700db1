/*
 * Tests for the menu scripts that build bare GameObjects, wire each component's fields and lists
 * by hand, then drive them through direct calls, Engine.RunFrame and Screens key or button
 * releases. They assert on which objects end up active, which object the EventSystem has selected
 * and which scene is active. The main menu and extras tests pass scene names to Engine.Reset
 * before loading scenes. The guide and scroll tests instead run a frame before checking what the
 * component did on its own.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Host
{
    [Fact]
    public void MainMenuQuitsAndLoadsTheSceneAsked()
    {
        Engine.Reset("MainMenu", "WorldSelect");
        MainMenu menu = new GameObject("MainMenu").AddComponent<MainMenu>();
        menu.QuitApp();
        Assert.True(Engine.QuitRequested);

        menu.GoToScene("WorldSelect");
        // The scene is checked only after a frame has run, not straight after GoToScene.
        Engine.RunFrame(Screens.Frame);
        Assert.Equal("WorldSelect", ActiveScene());
    }

    [Fact]
    public void GuideTurnsPagesAndEscapeGoesBackToTheMainMenu()
    {
        GuideSelect guide = new GameObject("Guide").AddComponent<GuideSelect>();
        guide.MainCanvas = new GameObject("MainCanvas");
        // MainCanvas starts inactive, so the assertion after Escape shows the guide turned it back
        // on.
        guide.MainCanvas.SetActive(false);
        guide.GuideCanvas = new GameObject("GuideCanvas");
        GameObject[] pages = { new GameObject("page 0"), new GameObject("page 1"), new GameObject("page 2") };
        foreach (GameObject page in pages)
        {
            // Every page starts hidden, so page 0 being active after the first frame shows the
            // guide opened it by itself.
            page.SetActive(false);
            guide.CanvasList.Add(page);
        }
        Button guideButton = new GameObject("GuideButton").AddComponent<Button>();
        // The guide button is assigned through Engine.SetField; the last assertion expects it to
        // be selected again after Escape.
        Engine.SetField(guide, "mainMenuGuideButton", guideButton);

        Engine.RunFrame(Screens.Frame);
        Assert.True(pages[0].activeInHierarchy);

        // The argument indexes CanvasList, so 2 shows page 2 and hides page 0.
        guide.GoToCanvas(2);
        Assert.False(pages[0].activeInHierarchy);
        Assert.True(pages[2].activeInHierarchy);

        // A single Escape both rewinds to page 0 and swaps the guide canvas for the main canvas.
        Screens.Release(KeyCode.Escape);
        Assert.False(pages[2].activeInHierarchy);
        Assert.True(pages[0].activeInHierarchy);
        Assert.False(guide.GuideCanvas.activeInHierarchy);
        Assert.True(guide.MainCanvas.activeInHierarchy);
        Assert.Same(guideButton.gameObject, EventSystem.current.currentSelectedGameObject);
    }

    [Fact]
    public void ExtrasOpenACanvasAndCancelLoadsTheFirstScene()
    {
        Engine.Reset("MainMenu", "Extras");
        // Starting in Extras lets the Cancel at the end show a switch to MainMenu, the first name
        // given to Reset.
        SceneManager.LoadScene("Extras");
        Engine.RunFrame(0);
        ExtrasMenu extras = new GameObject("Extras").AddComponent<ExtrasMenu>();
        extras.MainCanvas = new GameObject("MainCanvas");
        // Canvases and first buttons are paired by index, so GoToCanvas(1) should select first
        // button 1.
        for (int canvas = 0; canvas < 2; canvas++)
        {
            extras.CanvasList.Add(new GameObject("canvas " + canvas));
            extras.CanvasList[canvas].SetActive(false);
            extras.firstButtonList.Add(new GameObject("first button " + canvas).AddComponent<Button>());
        }

        extras.GoToCanvas(1);
        Assert.False(extras.MainCanvas.activeInHierarchy);
        Assert.True(extras.CanvasList[1].activeInHierarchy);
        Assert.Same(extras.firstButtonList[1].gameObject, EventSystem.current.currentSelectedGameObject);

        Screens.Release("Cancel");
        Assert.Equal("MainMenu", ActiveScene());
    }

    [Fact]
    public void ExtrasScrollFollowsTheSelectionBelowAndAboveTheView()
    {
        ExtrasScroll scroll = new GameObject("Scroll").AddComponent<ExtrasScroll>();
        RectTransform view = new GameObject("View").AddComponent<RectTransform>();
        // The view is 100 high and each button 100 tall; the buttons sit at y -50 and -150 inside
        // the content. Selecting the one at -150, below the view, should move the content to y
        // 100. Selecting the one at -50 should bring it back to 0.
        view.rect = new Rect(new Vector2(0, 0), new Vector2(300, 100));
        RectTransform content = new GameObject("Content").AddComponent<RectTransform>();
        Engine.SetField(scroll, "scrollRectTransform", view);
        Engine.SetField(scroll, "contentPanel", content);
        scroll.buttonHeight = 100;
        Button top = ContentButton(content, -50), below = ContentButton(content, -150);

        below.Select();
        Engine.RunFrame(Screens.Frame);
        Assert.Equal(100, content.anchoredPosition.y);

        top.Select();
        Engine.RunFrame(Screens.Frame);
        Assert.Equal(0, content.anchoredPosition.y);
    }

    /// <summary>
    /// Places a button under the content panel at the given anchored height.
    /// </summary>
    private static Button ContentButton(RectTransform content, float y)
    {
        GameObject button = new GameObject("button " + y);
        RectTransform place = button.AddComponent<RectTransform>();
        place.parent = content;
        place.anchoredPosition = new Vector2(0, y);
        return button.AddComponent<Button>();
    }
}
