/*
 * Scrolls the RawImage texture by moving its uvRect offset every frame; a value of 1 for _x moves
 * it 0.01 UV per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class BGLooping : MonoBehaviour
{
    [SerializeField] private RawImage _img;
    [SerializeField] private float _x, _y;

    private void Update()
    {
        _img.uvRect = new Rect(_img.uvRect.position + new Vector2(_x * 0.01f, _y * 0.01f) * Time.deltaTime, _img.uvRect.size);
    }
}
