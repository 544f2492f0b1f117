/*
 * Consent screen that replaces the menu while shown. The accept button toggles a checkbox and
 * recolours the buttons, and OK does nothing until consent is accepted, then saves it and returns
 * to the menu. On first display OK also calls onConsentGranted, but after withdrawConsent editMode
 * is set and that call is skipped.
 */
using UnityEngine;

public class ConsentWindow : MonoBehaviour
{

    public GameManager gameManager;
    public GameObject menuSceneObject;

    public SpriteRenderer checkbox;
    public Sprite spriteChecked;
    public Sprite spriteUnchecked;

    public SpriteRenderer acceptButton;
    public SpriteRenderer okButton;

    private readonly Color colorYellow = new Color(0.95f, 0.79f, 0.36f, 1f);
    private readonly Color colorGray = new Color(0.3f, 0.34f, 0.35f, 1f);
    private readonly Color colorGreen = new Color(0.356f, 0.5f, 0.38f, 1f);

    private bool accepted;

    private bool editMode;

    public void display() {
        menuSceneObject.SetActive(false);
        gameObject.SetActive(true);
        this.transform.position = Vector2.zero;
    }

    public void withdrawConsent()
    {
        gameManager.saveConsentGranted(false);
        onNotAccepted();
        display();
        // Nothing in this class clears editMode, so every later confirmation skips
        // onConsentGranted.
        editMode = true;
    }

    public void hide() {
        menuSceneObject.SetActive(true);
        gameObject.SetActive(false);

    }

    public void onAcceptButtonPressed() {
        if (accepted) {
            onNotAccepted();
        }
        else {
            onAccepted();
        }
    }

    private void onNotAccepted() {
        this.accepted = false;
        this.acceptButton.color = this.colorYellow;
        this.okButton.color = this.colorGray;
        this.checkbox.sprite = spriteUnchecked;
    }

    private void onAccepted() {
        this.accepted = true;
        this.acceptButton.color = this.colorGreen;
        this.okButton.color = this.colorYellow;
        this.checkbox.sprite = spriteChecked;
    }

    public void onOkButtonPressed() {
        // Presses before acceptance are ignored; the grey OK colour set by onNotAccepted is the
        // only cue.
        if (accepted) {
            gameManager.saveConsentGranted(true);
            hide();
            if (!editMode) {
                gameManager.onConsentGranted();
            }
        }
    }
}
