/// <summary>
/// Events sent through Messager.
/// </summary>
public enum GameEvent
{
    SkipThisLevel,
    SkipClose,
    FinishGame,
    OpenMap,
    OpenBuyLevelPage,
    UpdatePanel,
    UpdateMap
}
