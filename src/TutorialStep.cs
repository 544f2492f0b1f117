/// <summary>
/// Which tutorial prompt TutorialManager shows.
/// </summary>
public enum TutorialStep
{
    None,
    Move,
    Change,
    AdjustLeft,
    AdjustRight,
    Catch
}
