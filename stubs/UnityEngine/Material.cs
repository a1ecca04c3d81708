// Stand-in for the engine's UnityEngine.Material: its colour.
namespace UnityEngine
{
	public class Material : Object
	{
		public Color color { get; set; }
	}
}
