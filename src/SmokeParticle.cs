/*
 * Plays the smoke particle system at a fifth of normal speed.
 */
using UnityEngine;

public class SmokeParticle : MonoBehaviour
{
    public ParticleSystem partSystem;

    private void Start()
    {
        partSystem.playbackSpeed = 0.2f;
    }
}
