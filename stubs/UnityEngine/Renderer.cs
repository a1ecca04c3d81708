// Stand-in for the engine's UnityEngine.Renderer: draws nothing, holds its material.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public Material sharedMaterial { get; set; }
	}
}
