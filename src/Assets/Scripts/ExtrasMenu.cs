/*
 * Escape or Cancel loads scene 0; GoToCanvas hides the main canvas, shows the chosen sub-canvas
 * and selects its first button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ExtrasMenu : MonoBehaviour
{
    public List<GameObject> CanvasList = new List<GameObject>();
    public List<Button> firstButtonList = new List<Button>();

    public GameObject MainCanvas;

    // Update is called once per frame
    void Update()
    {
        // retour au menu principal avec esc 
        if (Input.GetKeyUp(KeyCode.Escape) || Input.GetButtonUp("Cancel"))
            SceneManager.LoadScene(0);
    }
    
    /// <summary>
    /// canvas_id indexes both CanvasList and firstButtonList, so the two lists must stay in the
    /// same order.
    /// </summary>
    public void GoToCanvas(int canvas_id)
    {
        MainCanvas.SetActive(false);
        CanvasList[canvas_id].SetActive(true);
        firstButtonList[canvas_id].Select();
    }
}
