/// <summary>
/// PlayerPrefs keys shared by several scripts.
/// </summary>
public static class PlayerPrefsIDS
{
    public const string GoldCount = "GoldCount";
    public const string FreeSkipLevelNum = "FreeSkipLevelNum";
    public const string CurrentWordID = "CurrentWordID";
    public const string LastSelectLevel = "LastSelectLevel";
}
