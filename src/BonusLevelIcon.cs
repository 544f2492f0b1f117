/*
 * Level-select icon for a bonus level. It shows a locked sprite with the number hidden, or the
 * level sprite and number once unlocked. Pressing an unlocked icon stores the level and world IDs,
 * stops menu music and calls SceneAnimator.loadLevel. Pressing a locked one fills the bonus popup
 * texts and opens the window's popup. onContinuePressed unlocks the icon and hides that popup.
 */
using UnityEngine;
using TMPro;

public class BonusLevelIcon : MonoBehaviour {

	public TextMeshPro number;
	public Sprite levelLocked;
	public Sprite level1;

	public int levelID;
	public int worldID;

	public LevelSelectionWindow levelSelectionWindow;

	public BonusPopup bonusPopup;

	bool locked;

	SpriteRenderer spriteRenderer;
	TextLoader textLoader;

	void Awake()
	{
		spriteRenderer = GetComponent<SpriteRenderer> ();
		textLoader = GameManager.getInstance.getTextLoader ();
	}

	public void setup(bool unlocked)
	{
		if (unlocked) {
			unlock ();
		} else {
			spriteRenderer.sprite = levelLocked;
			number.gameObject.SetActive (false);
			locked = true;
		}
	}

	private void unlock()
	{
		spriteRenderer.sprite = level1;
		number.gameObject.SetActive (true);	
		locked = false;
		// IDs 1001 to 1003 each set one GameManager bonus flag, only if it is not already set. Any
		// other levelID unlocks the icon without recording anything.
		switch (levelID) {
		case 1001:
			if (!GameManager.getInstance.bonusLevel1Unlocked) {
				GameManager.getInstance.unlockBonus1 ();
			}
			break;
		case 1002:
			if (!GameManager.getInstance.bonusLevel2Unlocked) {
				GameManager.getInstance.unlockBonus2 ();
			}
			break;
		case 1003:
			if (!GameManager.getInstance.bonusLevel3Unlocked) {
				GameManager.getInstance.unlockBonus3 ();
			}
			break;
		}
	}

	public void onPressed(GameManager gameManager)
	{
		if (!locked) {
			gameManager.setLevelWorldID (levelID, worldID);
			gameManager.menuMusic.Stop ();
			SceneAnimator.loadLevel (2, 0.6f, 0.6f, Color.black);
			UnityCallSDK.bTryMode = false;

		} else {
			bonusPopup.setTexts (textLoader.BONUS_WATCH, textLoader.BONUS_WATCH_ADD_INFO);
			levelSelectionWindow.popup.SetActive (true);
		}
	}

	public void onContinuePressed()
	{
		ShowRewardedAd ();
	}
	public void ShowRewardedAd()
	{
		unlock ();
		levelSelectionWindow.popup.SetActive (false);
	}
}
