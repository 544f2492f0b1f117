using UnityEngine;
using UnityEngine.UI;

public class CoinNums : MonoBehaviour
{
    private Text text;

    void OnEnable()
    {
        text = gameObject.GetComponent<Text>();

        // Reads the stored total each time the object is enabled, so it refreshes on every reopen
        // but not while shown.
        text.text = "x " + PlayerPrefs.GetInt(PlayerPrefsIDS.GoldCount);
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
