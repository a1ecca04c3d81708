// Stand-in for the engine's UnityEngine.WaitForSeconds: a coroutine yielding it resumes once that
// much game time has passed.
namespace UnityEngine
{
	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
