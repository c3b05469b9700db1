/*
 * Moves the anima object each frame along a sine wave on one axis, or around a circle, centred on
 * the world position it had when Start ran.
 */
using UnityEngine;

public class LevitateAnimation : MonoBehaviour
{
    [SerializeField] private GameObject anima;
    [SerializeField] private float speed;
    [SerializeField] private float amplitude;
    [SerializeField] private float offset;
    [SerializeField] private bool xAxis;
    [SerializeField] private bool circle;

    /// <summary>
    /// Centre of the motion, captured once; any other move of the object is overwritten on the next
    /// frame.
    /// </summary>
    private Vector2 _animaPosition;
    private float elapsedTime;
    // Start is called before the first frame update
    void Start()
    {
        _animaPosition = anima.transform.position;
        elapsedTime = 0;
    }

    // Update is called once per frame
    void Update()
    {
        elapsedTime += Time.deltaTime;
        // offset shifts the phase in multiples of pi: 0.5 starts a quarter period in, and 1 starts
        // mirrored.
        float sinus = Mathf.Sin(offset * Mathf.PI + elapsedTime * speed) * amplitude;
        float cosinus = Mathf.Cos(offset * Mathf.PI + elapsedTime * speed) * amplitude;
        if (xAxis)
        {
            if (circle)
            {
                // Here y subtracts the cosine, while the circle below adds it, so the two circle
                // modes turn in opposite directions; with offset 0 this one starts amplitude below
                // the centre, and a Vector2 sets z to 0.
                anima.gameObject.transform.position = new Vector2(_animaPosition.x + sinus, _animaPosition.y - cosinus);
            }
            else
            {
                anima.gameObject.transform.position = new Vector2(_animaPosition.x + sinus, _animaPosition.y);
            }
        }
        else
        {
            if (circle)
            {
                anima.gameObject.transform.position = new Vector2(_animaPosition.x + sinus, _animaPosition.y + cosinus);
            }
            else
            {
                anima.gameObject.transform.position = new Vector2(_animaPosition.x, _animaPosition.y + sinus);

            }
        }
    }
}
