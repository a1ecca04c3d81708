// Stand-in for the engine's UnityEngine.WWWForm: the fields of a form post, which a responder
// reads.
using System.Collections.Generic;

namespace UnityEngine
{
	public class WWWForm
	{
		public readonly Dictionary<string, string> fields = new Dictionary<string, string>();
		public readonly Dictionary<string, byte[]> binaryData = new Dictionary<string, byte[]>();

		public void AddField(string fieldName, string value)
		{
			fields[fieldName] = value;
		}

		public void AddBinaryData(string fieldName, byte[] contents)
		{
			binaryData[fieldName] = contents;
		}
	}
}
