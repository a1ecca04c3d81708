// Stand-in for the engine's UnityEngine.Time: game time, advanced by Engine.RunFrame.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }

		public static float deltaTime { get; internal set; }

		public static int frameCount { get; internal set; }
	}
}
