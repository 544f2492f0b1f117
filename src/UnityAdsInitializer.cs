/*
 * Holds inspector-set Android and iOS game IDs and a test-mode flag; Start is empty, so nothing
 * here reads them.
 */
using UnityEngine;

public class UnityAdsInitializer : MonoBehaviour {

    [SerializeField]
    private string androidGameId = "YOUR_ANDROID_GAME_ID";

    [SerializeField]
    private string iosGameId = "YOUR_IOS_GAME_ID";

    [SerializeField]
    private bool testMode;

    private void Start() {
    }
}
