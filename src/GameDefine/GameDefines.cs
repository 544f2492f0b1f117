namespace GameDefine
{
    /// <summary>
    /// The game's shared definitions; ObjectivesManager imports this namespace and uses none yet.
    /// </summary>
    public static class GameDefines
    {
    }
}
