// Stand-in for the engine's UnityEngine.AudioClip: a sound, which is never heard here.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}
}
