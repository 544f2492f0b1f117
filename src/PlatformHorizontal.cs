/*
 * Moves a platform back and forth along x through its Rigidbody2D. It goes right until reaching
 * destination, waits delay seconds, returns left to its start x, waits again and repeats.
 */
using UnityEngine;

public class PlatformHorizontal : BasePlatform
{
    /// <summary>
    /// 1 moves right, -1 moves left and 0 waits; the platform starts by moving right.
    /// </summary>
    private int direction = 1;
    bool reachedDesination;
    int nextDirection;

    float initialX;

    float secondsElapsed;

    Rigidbody2D body;

    void Awake()
    {
        initialX = transform.position.x;
        body = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        if (direction == 1)
        {
            if (transform.position.x >= destination)
            {
                direction = 0;
                nextDirection = -1;
            }
        }
        else if (direction == -1)
        {
            if (transform.position.x <= initialX)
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
        body.velocity = new Vector2(speed * direction, 0);
    }
}
