/*
 * Shows a message on a text mesh and fires the fade animation trigger.
 */
using UnityEngine;
using TMPro;

public class Popup : MonoBehaviour
{
    public Animator fadeAnimator;
    public TextMeshPro text;

    public void displayMessage(string message)
    {
        text.text = message;
        fadeAnimator.SetTrigger("1");
    }
}
