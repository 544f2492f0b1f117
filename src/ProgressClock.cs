/*
 * Shows a countdown clock. open sets the text to 3, starts the scale, fade and fill animations and
 * the timer sound, and Update then counts down once per second. After the last tick it marks the
 * current objective finished and calls close, which shrinks and fades the clock and stops the
 * sound. passObjectivesManager must be called before open, because open and the final tick use the
 * managers it stores.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ProgressClock : CustomMonoBehaviour
{
    bool displayed;
    public Image image;
    public TextMeshProUGUI timerText;

    private ScaleModifier3D scaleModifier;
    private AlphaModifier alphaModifier;
    private SpriteRenderer spriteRenderer;
    private ImageFillModifier imageFillModifier;

    private float secondsElapsed;
    private int currentSecond;

    private ObjectivesManager objectivesManager;
    private GlobalGameAudioManager audioManager;

    void Awake()
    {
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        // Modifiers are built once here and are only reset and re-registered when the clock opens
        // or closes.
        scaleModifier = new ScaleModifier3D(transform, 0.3f, 0, 1);
        alphaModifier = new AlphaModifier(spriteRenderer, 0.3f, 0, 1);
        imageFillModifier = new ImageFillModifier(image, 5, 0, 1);
    }

    void Update()
    {
        updateModifiers();
        if (displayed)
        {
            secondsElapsed += Time.deltaTime;
            // Each of 3, 2 and 1 lasts one second. Then 0 starts at 0.8 elapsed, so the finish
            // fires 0.2 seconds later, about 3.2 seconds after open.
            if (secondsElapsed >= 1)
            {
                if (currentSecond == 3)
                {
                    timerText.text = "2";
                    currentSecond = 2;
                    secondsElapsed = 0;

                }
                else if (currentSecond == 2)
                {
                    timerText.text = "1";
                    currentSecond = 1;
                    secondsElapsed = 0;
                }
                else if (currentSecond == 1)
                {
                    timerText.text = "0";
                    currentSecond = -1;
                    secondsElapsed = 0.8f;
                }
                else if (currentSecond == -1)
                {
                    objectivesManager.setCurrentObjectiveFinished();
                    close();
                }
            }
        }
    }

    public void passObjectivesManager(ObjectivesManager objectivesManager, GlobalGameAudioManager audioManager)
    {
        this.objectivesManager = objectivesManager;
        this.audioManager = audioManager;
    }

    public void open()
    {
        timerText.text = "3";
        secondsElapsed = 0;
        currentSecond = 3;
        clearModifiers();
        // Scale and alpha start from their current values, so reopening during a close animation
        // continues from where it is rather than jumping.
        scaleModifier.reset(0.5f, transform.localScale.x, 1);
        alphaModifier.reset(0.5f, spriteRenderer.color.a, 1);
        imageFillModifier.reset(6, 0, 1);
        registerModifier(alphaModifier);
        registerModifier(scaleModifier);
        registerModifier(imageFillModifier);

        audioManager.playTimerSound();
        displayed = true;
    }

    public void close()
    {
        clearModifiers();
        // Shrinks and fades to zero over 0.3 seconds, starting from the current scale and alpha.
        scaleModifier.reset(0.3f, transform.localScale.x, 0);
        alphaModifier.reset(0.3f, spriteRenderer.color.a, 0);
        registerModifier(alphaModifier);
        registerModifier(scaleModifier);
        audioManager.stopTimerSound();
        displayed = false;
    }

}
