/*
 * Sets a fullscreen 16:9 resolution, keeping the limiting side; for example, 1920x1200 (ratio 1.6)
 * becomes 1920x1080.
 */
using UnityEngine;

public class CameraRenderRatio : MonoBehaviour
{
    void Start()
    {
        if((float)Screen.width / Screen.height < (16f/9f)) // format <16/9
        {
            Screen.SetResolution(Screen.width, (Screen.width * 9) / 16, true);
        }
        else
            Screen.SetResolution((Screen.height * 16) / 9, Screen.height, true);
    }
}
