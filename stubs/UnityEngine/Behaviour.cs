// Stand-in for the engine's UnityEngine.Behaviour: a component that can be enabled and disabled;
// OnEnable and OnDisable follow it while its GameObject is active.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool isEnabled = true;
		internal bool awoken;
		internal bool started;
		internal bool live;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				isEnabled = value;
				Engine.UpdateLive(this);
			}
		}
	}
}
