using Cinemachine;
using UnityEngine;
using Xunit;

public class CameraTests : Host
{
    [Fact]
    public void CameraInitializerInvalidatesTheConfinerCacheOnceEnabled()
    {
        // The camera starts inactive, so the first frame skips its scripts' OnEnable. Activating
        // it makes the next frame call OnEnable, after which the confiner cache is expected to be
        // invalid.
        GameObject camera = new GameObject("Virtual Camera");
        CinemachineConfiner2D confiner = camera.AddComponent<CinemachineConfiner2D>();
        camera.AddComponent<CameraInitializer>();
        camera.SetActive(false);

        Engine.RunFrame(Screens.Frame);
        Assert.True(confiner.CacheValid);

        camera.SetActive(true);
        Engine.RunFrame(Screens.Frame);
        Assert.False(confiner.CacheValid);
    }

    [Fact]
    public void CameraLockSetsTheLockedAxesInTheBodyStage()
    {
        GameObject camera = new GameObject("Virtual Camera");
        CinemachineVirtualCameraBase virtualCamera = camera.AddComponent<CinemachineVirtualCameraBase>();
        CameraLock cameraLock = camera.AddComponent<CameraLock>();
        cameraLock.fixX = true;
        cameraLock.m_XPosition = 2;
        cameraLock.m_YPosition = 9;
        // Only X is locked at first, so (5, 7, -10) becomes (2, 7, -10) and the y target 9 is
        // ignored until fixY is set. The z value is never touched.
        virtualCamera.State.RawPosition = new Vector3(5, 7, -10);

        virtualCamera.UpdateCameraState(Screens.Frame);
        Assert.Equal(new Vector3(2, 7, -10), virtualCamera.State.RawPosition);

        cameraLock.fixY = true;
        virtualCamera.UpdateCameraState(Screens.Frame);
        Assert.Equal(new Vector3(2, 9, -10), virtualCamera.State.RawPosition);
    }

    // un écran plus étroit que 16:9 garde sa largeur, un plus large sa hauteur
    [Theory]
    [InlineData(1000, 1000, 1000, 562)]
    [InlineData(2560, 1080, 1920, 1080)]
    public void RenderRatioSetsAFullScreen16By9Resolution(int width, int height, int expectedWidth, int expectedHeight)
    {
        // A 1000×1000 screen keeps its width of 1000 and gets a height of 1000·9/16 = 562.5,
        // expected as 562. A 2560×1080 screen keeps its height of 1080 and gets a width of 1920.
        Screen.SetResolution(width, height, false);
        new GameObject("Main Camera").AddComponent<CameraRenderRatio>();
        Engine.RunFrame(Screens.Frame);

        Assert.Equal(expectedWidth, Screen.width);
        Assert.Equal(expectedHeight, Screen.height);
        Assert.True(Screen.fullScreen);
    }
}
