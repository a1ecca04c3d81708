// Stand-in for the engine's UnityEngine.TextAsset: a text file loaded by Resources.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}
}
