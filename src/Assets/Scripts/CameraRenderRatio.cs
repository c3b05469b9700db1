using UnityEngine;

public class CameraRenderRatio : MonoBehaviour
{
    void Start()
    {
        if((float)Screen.width / (float)Screen.height < (16f/9f)) // format <16/9
        {
            float calcul = (Screen.width * 9) / 16;
            
            Screen.SetResolution(Screen.width, (int)calcul, true);
        }
        else
            Screen.SetResolution((Screen.height * 16) / 9, Screen.height, true);
    }
}
