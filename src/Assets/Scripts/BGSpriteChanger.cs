/*
 * Same timed cycling, but on a SpriteRenderer: once more than latency seconds have passed, the
 * next sprite in bgSprites is shown, wrapping back to index 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BGSpriteChanger : MonoBehaviour
{
    public SpriteRenderer spr;
    public List<Sprite> bgSprites;
    private int currentSpriteID;
    
    [SerializeField] private float latency;
    private float elapsedTime;
    
    void Start()
    {
        elapsedTime = 0;
        currentSpriteID = 0;
    }
    
    void Update()
    {
        elapsedTime += Time.deltaTime;

        if (elapsedTime > latency)
        {
            // bgSprites must not be empty for this modulo to work.
            currentSpriteID = (currentSpriteID + 1) % bgSprites.Count;
            elapsedTime = 0;

            spr.sprite = bgSprites[currentSpriteID];
        }
    }
}
