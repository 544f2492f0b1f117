/*
 * Runs the in-level menu window. Each public display call first sets the MenuWindow layout, then
 * display either stops game time or leaves it running, shows the window at the camera, hides the
 * GUI layer and marks the GameScene paused. hide undoes all of this and puts the window back at
 * its stored start position. currentMode and displayed record which screen is up, and the back
 * button uses them to open or close the pause menu only.
 */
using TMPro;
using UnityEngine;

public class MenuController
{
   private GameObject menuWindow, guiLayer;
   private GameScene gameScene;
   private MenuMode currentMode;
   private Vector2 initialPos;
   private bool displayed;
   private MenuWindow menuWindowScript;

   private enum MenuMode
   {
      HIDDEN=0,
      LEVEL_COMPLETE,
      LEVEL_FAILED,
      LEVEL_PAUSED,
      LEVEL_WORLD_COMPLETED
   }

   //----Public methods---
   public MenuController(GameObject menuWindow, GameObject guiLayer, GameScene gameScene)
   {
      this.menuWindow = menuWindow;
      this.guiLayer = guiLayer;
      this.gameScene = gameScene;
      // Stored so hide can move the window back after display has moved it to the camera.
      this.initialPos = menuWindow.transform.position;
      this.menuWindowScript = menuWindow.GetComponent<MenuWindow>();
      // Sets the label to the pause text once. The complete, failed and world-complete setters
      // overwrite this label, but setGamePauseMode does not.
      this.menuWindowScript.text.text = GameManager.getInstance.getTextLoader().LEVEL_PAUSED;
   }
   
   public void hide()
   {
      // Restores full-speed time and unpauses audio for every mode, including result screens that
      // never stopped them.
      Time.timeScale = 1.0f;
      AudioListener.pause = false;
      currentMode = MenuMode.HIDDEN;
      this.menuWindow.SetActive(false);
      this.guiLayer.SetActive(true);
      this.menuWindow.transform.position = this.initialPos;
      displayed = false;
      this.gameScene.setLevelPaused(false);
   }
   
   /// <summary>
   /// timeScale is 0 for the pause menu, which freezes scaled time. It is 1 for result screens, so
   /// MenuWindow's two-second Invoke calls still fire there.
   /// </summary>
   private void display(MenuMode mode, int timeScale)
   {
      Time.timeScale = timeScale;
      if(mode == MenuMode.LEVEL_PAUSED)
      {
         AudioListener.pause = true;
         UnityCallSDK.Instance.Pause();
         
         this.menuWindowScript.setGamePauseMode();
      }
      this.currentMode = mode;
      this.menuWindow.SetActive(true);
      this.guiLayer.SetActive(false);
      // Centres the window on the camera's current x and y with a fixed z of -6, so it appears
      // wherever the camera has scrolled.
      this.menuWindow.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, -6);
      displayed = true;
      this.gameScene.setLevelPaused(true);
   }
   
   public void displayWorldCompleted()
   {
      this.menuWindowScript.setWorldCompleteMode();
      this.display(MenuMode.LEVEL_WORLD_COMPLETED, 1);
   }
   
   public void displayBonusComplete()
   {
      this.menuWindowScript.setBonusMode();
      this.display(MenuMode.LEVEL_COMPLETE, 1);
   }
   
   public void displayLevelComplete(int currentLevel)
   {
      this.menuWindowScript.setNextLevelMode();
      this.display(MenuMode.LEVEL_COMPLETE, 1);

      // Levels 2, 4 and 6 show the complete screen without the SDK success call; every other level
      // number reports it.
      if (currentLevel != 2 && currentLevel != 4 && currentLevel != 6)
         UnityCallSDK.Instance.GameSucces();
   }
   
   public void displayLevelFailed()
   {
      this.menuWindowScript.setLevelFailedMode();
      this.display(MenuMode.LEVEL_FAILED, 1);
   }
   
   public void onBackButtonPressed()
   {
      // With a menu up, back closes only the pause menu and does nothing on complete or failed
      // screens. With nothing up, it opens the pause menu with time stopped.
      if(displayed)
      {
         if(currentMode == MenuMode.LEVEL_PAUSED)
         {
            hide();
         }
      }
      else
      {
         display(MenuMode.LEVEL_PAUSED, 0);
      }
   }
}
