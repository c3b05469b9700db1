/*
 * When enabled, waits until the end of the frame, then clears the cached confinement shape of any
 * CinemachineConfiner2D on the same GameObject.
 */
using UnityEngine;
using Cinemachine;
using System.Collections;

public class CameraInitializer : MonoBehaviour
{
    void OnEnable()
    {
        CinemachineConfiner2D confiner = GetComponent<CinemachineConfiner2D>();

        if (confiner != null)
        {
            StartCoroutine(InvalidateConfinerCache(confiner));
        }
    }

    IEnumerator InvalidateConfinerCache(CinemachineConfiner2D confiner)
    {
        yield return new WaitForEndOfFrame();

        confiner.InvalidateCache();
    }
}
