/*
 * Moves a platform up and down through its Rigidbody2D. It rises until reaching destination, waits
 * delay seconds, falls back to its start y, waits again and repeats.
 */
using UnityEngine;

public class PlatformVertical : BasePlatform
{
    /// <summary>
    /// 1 moves up, -1 moves down and 0 waits; the platform starts by moving up.
    /// </summary>
    private int direction = 1;
    bool reachedDesination;
    int nextDirection;

    float initialY;

    float secondsElapsed;

    Rigidbody2D body;

    void Awake()
    {
        initialY = transform.position.y;
        body = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        if (direction == 1)
        {
            if (transform.position.y >= destination)
            {
                direction = 0;
                nextDirection = -1;
            }
        }
        else if (direction == -1)
        {
            if (transform.position.y <= initialY)
            {
                direction = 0;
                nextDirection = 1;
            }
        }
        else
        {
            secondsElapsed += Time.deltaTime;
            if (secondsElapsed >= delay)
            {
                secondsElapsed = 0;
                direction = nextDirection;
            }
        }
        // Velocity is set every frame, so while waiting it is held at zero.
        body.velocity = new Vector2(0, speed * direction);
    }
}
