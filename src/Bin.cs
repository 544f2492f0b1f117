/// <summary>
/// Class for bin object
/// </summary>
public class Bin : BaseObject {

	public BinSensor binSensor;

	/// <summary>
	/// Determines whether this bin is empty
	/// </summary>
	/// <returns><c>true</c> if this instance is empty; otherwise, <c>false</c>.</returns>
	public bool isEmpty()
	{
		return binSensor.binIsEmpty ();
	}
}
