/*
 * Keeps the button selected in the EventSystem visible by moving contentPanel one buttonHeight at
 * a time; currentHeight is the top of the visible window in content coordinates.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ExtrasScroll : MonoBehaviour
{
    [SerializeField] private RectTransform scrollRectTransform;
    [SerializeField] private RectTransform contentPanel;
    
    RectTransform selectedRectTransform;
    
    public int buttonHeight;

    GameObject lastSelected;
    
    int currentHeight;

    void Start()
    {
        currentHeight = 0;
    }
    
    void Update()
    {
        GameObject selected = EventSystem.current.currentSelectedGameObject;

        if (selected == null)
            return;

        if (selected.transform.parent != contentPanel.transform)
            return;

        if (selected == lastSelected)
            return;

        selectedRectTransform = selected.GetComponent<RectTransform>();

        // If the button sits below the window's bottom edge (currentHeight minus the viewport
        // height), the content moves up one step. For example, with a viewport of 300 and
        // currentHeight 0, a button at y -350 triggers this.
        if (selectedRectTransform.anchoredPosition.y < currentHeight - scrollRectTransform.rect.height)
        {
            contentPanel.anchoredPosition = new Vector2(contentPanel.anchoredPosition.x, contentPanel.anchoredPosition.y + buttonHeight);
            currentHeight -= buttonHeight;
            
            print(contentPanel.anchoredPosition.y);
        }

        // If the button sits above the window's top edge, the content moves back down one step.
        if (selectedRectTransform.anchoredPosition.y > currentHeight)
        {
            contentPanel.anchoredPosition = new Vector2(contentPanel.anchoredPosition.x, contentPanel.anchoredPosition.y - buttonHeight);
            currentHeight += buttonHeight;
            
            print(contentPanel.anchoredPosition.y);
        }
    }
}
