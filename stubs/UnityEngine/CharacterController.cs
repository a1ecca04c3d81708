// Stand-in for the engine's UnityEngine.CharacterController: moves its transform, with no
// collisions.
namespace UnityEngine
{
	public class CharacterController : Component
	{
		public void Move(Vector3 motion)
		{
			transform.position = transform.position + motion;
		}
	}
}
