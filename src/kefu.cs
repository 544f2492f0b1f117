/*
 * Sets this object's Text to a phone line when the first SDK value for ADsID.kefu is "2" or "3",
 * otherwise to a single space.
 */
using UnityEngine;
using UnityEngine.UI;
public class kefu : MonoBehaviour
{
    private Text _text;
    void Awake()
    {
        _text = GetComponent<Text>();

    }
    void Start()
    {
        string state = UnityCallSDK.U3dCallSDKReturnString(ADsID.kefu)[0];
        Debug.Log("state:" + state);
        if (state == "2" || state == "3")
        {
            _text.text = "客服电话：4000000000";
            return;
        }
        _text.text = " ";

    }
}
