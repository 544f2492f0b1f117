/// <summary>
/// Holds a finger ID that starts at -1 until setFingerID assigns one.
/// </summary>
public class BaseController {
	public int getFingerID()
	{
		return fingerID;
	}
	public void setFingerID(int fingerID)
	{
		this.fingerID = fingerID;
	}
	private int fingerID = -1;
}
