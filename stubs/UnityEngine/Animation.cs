// Stand-in for the engine's UnityEngine.Animation: keeps the name of the clip it last played.
namespace UnityEngine
{
	public class Animation : Behaviour
	{
		public string playing { get; private set; }

		public bool Play(string animation)
		{
			playing = animation;
			return true;
		}
	}
}
