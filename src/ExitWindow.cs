/*
 * Sets the exit dialog's fonts for the current language code, then fills its three texts from the
 * text loader.
 */
using UnityEngine;
using TMPro;

public class ExitWindow : MonoBehaviour
{
	public MenuScene menuScene;
	public TextMeshPro exitText;
	public TextMeshPro exitButtonText;
	public TextMeshPro continueButtonText;

	public void initText()
	{
		GameManager gm = GameManager.getInstance;
		TextLoader tl = gm.getTextLoader();

		// Codes in this group get the secondary font with continue size 3, ru gets it at size 2,
		// and the third group gets the menu's default font. Any other code keeps the fonts already
		// set, but its texts are still replaced below.
		if(gm.SETTING_LANGUAGE == "sp" || gm.SETTING_LANGUAGE == "de" || gm.SETTING_LANGUAGE == "tr" || gm.SETTING_LANGUAGE == "po" || gm.SETTING_LANGUAGE == "tl")
		{
			TMP_FontAsset sFont = gm.secondaryFont;
			exitText.font = sFont;
			exitButtonText.font = sFont;
			continueButtonText.font = sFont;
			continueButtonText.fontSize = 3;
		}

		if(gm.SETTING_LANGUAGE == "ru")
		{
			TMP_FontAsset sFont = gm.secondaryFont;
			exitText.font = sFont;
			exitButtonText.font = sFont;
			continueButtonText.font = sFont;
			continueButtonText.fontSize = 2;
		}

		if(gm.SETTING_LANGUAGE == "gb" || gm.SETTING_LANGUAGE == "pl" || gm.SETTING_LANGUAGE == "it" || gm.SETTING_LANGUAGE == "fr")
		{
			TextMeshPro defTmp = menuScene.defaultFont;
			exitText.font = defTmp.font;
			exitButtonText.font = defTmp.font;
			continueButtonText.font = defTmp.font;
			continueButtonText.fontSize = 3;
		}

		exitText.text = tl.EXIT_TEXT;
		exitButtonText.text = tl.BUTTON_EXIT;
		continueButtonText.text = tl.BUTTON_CONTINUE;
	}
}
