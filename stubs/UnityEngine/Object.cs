// Stand-in for the engine's UnityEngine.Object: the base of what the engine owns. A destroyed object
// compares equal to null, and Destroy takes effect at the end of the frame.
namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static void Destroy(Object obj)
		{
			Engine.QueueDestroy(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			Engine.DestroyNow(obj);
		}

		public static Object Instantiate(Object original)
		{
			return Engine.Instantiate((GameObject)original);
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aMissing = (object)a == null || a.destroyed;
			bool bMissing = (object)b == null || b.destroyed;
			if (aMissing || bMissing)
			{
				return aMissing && bMissing;
			}
			return (object)a == (object)b;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return base.Equals(other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
