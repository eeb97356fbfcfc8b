/// <summary>
/// The controller of a human player; the one on this device is the local instance.
/// </summary>
public class PlayerController : Controller
{
	public static PlayerController localInstance;

	public int eloRating;

	protected override void Awake()
	{
		base.Awake();
		if (isMe)
		{
			localInstance = this;
		}
	}
}
