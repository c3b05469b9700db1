using TMPro;
using UnityEngine;

public class TimerUI : MonoBehaviour
{
    // VARIABLES********************************************************

    // temps écoulé dans le niveau, lu par Finish
    public float elapsedTime;

    [SerializeField] private TextMeshProUGUI timerText;

    // MÉTHODES****************************************************************

    void Start()
    {
        elapsedTime = 0;
    }

    // compte le temps et l'affiche à chaque frame
    void Update()
    {
        elapsedTime += Time.deltaTime;
        timerText.text = elapsedTime.ToString("0.00");
    }
}
