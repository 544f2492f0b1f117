/// <summary>
/// Maps the time elapsed of a modifier's duration to its progress.
/// </summary>
public interface IEaseFunction
{
    float getPercentage(float pSecondsElapsed, float pDuration);
}
