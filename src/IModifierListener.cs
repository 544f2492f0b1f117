/// <summary>
/// Told when a modifier starts and finishes.
/// </summary>
public interface IModifierListener
{
    void onModifierStarted(BaseModifier modifier);
    void onModifierFinished(BaseModifier modifier);
}
