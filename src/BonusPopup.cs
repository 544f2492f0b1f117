/*
 * Sets up a popup's three text labels. On wake it fills the close label from the shared text
 * loader and swaps fonts for some languages, and setTexts later fills the other two labels.
 */
using TMPro;
using UnityEngine;

public class BonusPopup : MonoBehaviour {
    public TextMeshPro continueText;
    public TextMeshPro closeText;
    public TextMeshPro descriptionText;

    private TextLoader textLoader;

    private void Awake() {
        this.textLoader = GameManager.getInstance.getTextLoader();
        this.closeText.text = textLoader.CLOSE_BUTTON;

        string language = GameManager.getInstance.SETTING_LANGUAGE;

        GameManager gameManager = GameManager.getInstance;

        // For these language codes all three labels switch to the secondary font but keep their
        // size; "ru" is handled on its own below because it also shrinks the text to 3.
        if (language == "tl" || language == "sp" || language == "de" || language == "tr" || language == "po") {
            this.closeText.font = gameManager.secondaryFont;
            this.continueText.font = gameManager.secondaryFont;
            this.descriptionText.font = gameManager.secondaryFont;
        }

        if (language == "ru") {
            this.closeText.font = gameManager.secondaryFont;
            this.continueText.font = gameManager.secondaryFont;
            this.descriptionText.font = gameManager.secondaryFont;

            this.closeText.fontSize = 3f;
            this.continueText.fontSize = 3f;
            this.descriptionText.fontSize = 3f;
        }
    }

    public void setTexts(string continueText, string descriptionText) {
        this.continueText.text = continueText;
        this.descriptionText.text = descriptionText;
    }
}
