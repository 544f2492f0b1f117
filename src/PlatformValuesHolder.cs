/*
 * Holds a maximum value and a delay as plain inspector fields, with no behaviour.
 */
using UnityEngine;

public class PlatformValuesHolder : MonoBehaviour
{
    public float maxValue;
    public float delay;
}
