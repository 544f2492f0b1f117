/// <summary>
/// A level object with its own id.
/// </summary>
public interface IGameObject
{
    int getInstanceID();
}
