/*
 * On contact with a Player-tagged collider, freezes each body in RBList and gives it the sprite at
 * the same index in SpriteList. It then waits deathCooldown seconds and reloads the active scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class KillPlayer : MonoBehaviour
{
    public List<Rigidbody2D> RBList = new List<Rigidbody2D>(); // liste de corps de joueur
    public List<Sprite> SpriteList = new List<Sprite>(); // images de joueur
    
    public float deathCooldown;
    
    void Start(){ Debug.Log("lecture ..."); }

    // Update is called once per frame
    void Update() { }

    /// <summary>
    /// Because this returns IEnumerator, Unity runs it as a coroutine, so the wait does not block
    /// the frame.
    /// </summary>
    IEnumerator OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            // immobilise le joueur
            for (int i = 0; i < RBList.Count; i++)
            {
                RBList[i].constraints = RigidbodyConstraints2D.FreezeAll;
                RBList[i].GetComponent<SpriteRenderer>().sprite = SpriteList[i];
            }

            yield return new WaitForSeconds(deathCooldown);
            
            // meurt
            Die(other);
        }
    }
    
    void Die(Collider2D other)
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
