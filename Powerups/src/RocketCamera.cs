/// <summary>
/// The camera that follows the rocket from higher and further back.
/// </summary>
public class RocketCamera : CameraBehaviour
{
	public RocketCamera()
	{
		height = 6f;
		distance = 12f;
	}
}
