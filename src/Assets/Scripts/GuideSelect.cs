/*
 * Guide screen that shows one page from CanvasList at a time and tracks it in activeCanvas.
 * GoToCanvas hides the current page before showing the chosen one. Escape or Cancel goes back to
 * page 0, hides the guide and returns to the main canvas with its guide button selected.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GuideSelect : MonoBehaviour
{
    public List<GameObject> CanvasList = new List<GameObject>();

    public GameObject MainCanvas;
    public GameObject GuideCanvas;
    
    [SerializeField] private Button mainMenuGuideButton;

    private int activeCanvas;

    // Start is called before the first frame update
    void Start()
    {
        activeCanvas = 0;
        CanvasList[0].SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape) || Input.GetButtonUp("Cancel"))
        {
            CanvasList[activeCanvas].SetActive(false);
            CanvasList[0].SetActive(true);
            activeCanvas = 0;
            GuideCanvas.SetActive(false);
            MainCanvas.SetActive(true);
            mainMenuGuideButton.Select();
        }
    }
    
    public void GoToCanvas(int canvas_id)
    {
        CanvasList[activeCanvas].SetActive(false);
        
        CanvasList[canvas_id].SetActive(true);
        activeCanvas = canvas_id;
    }
}
