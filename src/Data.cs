using UnityEngine;
/// <summary>
/// Plain holder of string fields; none are parsed or checked here.
/// </summary>
public class Data
{
    public string id;
    public string state;
    public string timeInterval;
    public string totalClickTime;
    public string act;
}
