/*
 * Mirrors the upward gate but opens downward: activation drives the body down at 1 unit per second
 * and deactivation drives it back up. Update polls the position against the height saved in Start,
 * and halts the body and the looping sound at the limit for the current direction.
 */
using UnityEngine;

public class GateDown : BaseActivatedFeature
{
    public Rigidbody2D mainBody;
    public AudioSource gateAudio;
    bool openned;
    bool gateAudioPlaying;
    float initialY;
    int direction;


    void Start()
    {
        if (!GameManager.getInstance.SETTING_SOUND_ENABLED)
        {
            gateAudio.mute = true;
        }

        initialY = transform.position.y;
    }
    void Update()
    {

        // direction 1 means opening, which stops 1.5 below the start (start y 3 stops at 1.5). Any
        // other value means closing, which stops once the gate is back at the start height or
        // above it.
        if (direction == 1)
        {
            if (transform.position.y <= initialY - 1.5f)
            {
                mainBody.velocity = new Vector2(0, 0);
                stopGateAudio();
            }
        }
        else
        {
            if (transform.position.y >= initialY)
            {
                mainBody.velocity = new Vector2(0, 0);
                stopGateAudio();

            }
        }
    }
    public override void onButtonActivated()
    {
        startGateAudio();
        mainBody.velocity = new Vector2(0, -1f);
        direction = 1;
    }

    public override void onButtonDeactivated()
    {
        startGateAudio();
        mainBody.velocity = new Vector2(0, 1f);
        direction = -1;
    }

    private void startGateAudio()
    {
        if (!gateAudioPlaying)
        {
            gateAudio.Play();
            gateAudioPlaying = true;
        }
    }

    private void stopGateAudio()
    {
        if (gateAudioPlaying)
        {
            gateAudio.Stop();
            gateAudioPlaying = false;
        }
    }



}
