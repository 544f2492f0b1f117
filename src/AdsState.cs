using UnityEngine;
/// <summary>
/// Plain holder pairing an id with a state string.
/// </summary>
public class AdsState
{
    public string id;
    public string state;
}
