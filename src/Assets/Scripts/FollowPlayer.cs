/*
 * Moves anima toward the player while the player is within detectionRadius and its Rigidbody2D is
 * not fully frozen, stepping along the line between them.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    [SerializeField] private GameObject anima;
    [SerializeField] private Rigidbody2D RBPlayer;
    
    [SerializeField] private float speed;
    [SerializeField] private float detectionRadius;

    private Vector2 _animaPosition;
    private Vector3 _playerPosition;
    private Vector3 _playerToAnima;

    /// <summary>
    /// speed is scaled once at startup and applied per frame, so an Inspector value of 5 moves
    /// anima 0.05 units each frame.
    /// </summary>
    void Start() { speed *= 0.01f; }

    void Update()
    {
        _animaPosition = anima.transform.position;
        _playerPosition = RBPlayer.transform.position;
        
        _playerToAnima = new Vector3(_animaPosition.x - _playerPosition.x, _animaPosition.y - _playerPosition.y, 0);
        
        // Freezing all constraints, as the win and death handlers do, stops the movement.
        if (_playerToAnima.magnitude < detectionRadius && RBPlayer.constraints != RigidbodyConstraints2D.FreezeAll)
        {
            _playerToAnima.Normalize();
            anima.transform.position = new Vector2(_animaPosition.x - _playerToAnima.x * speed, _animaPosition.y - _playerToAnima.y * speed);
        }
    }
}
