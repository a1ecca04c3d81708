/// <summary>
/// The camera that chases the running player.
/// </summary>
public class MonsterChaseCamera : CameraBehaviour
{
	public MonsterChaseCamera()
	{
		height = 3f;
		distance = 6f;
	}
}
