/// <summary>
/// The view the gold skip page shows.
/// </summary>
public enum SkipEnum
{
    SkipBase,
    SkipSucceed,
    SkipFaild
}
