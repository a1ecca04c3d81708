/*
 * Data storage that discards every write and delete, and returns empty arrays, never null, from
 * reads.
 */
using UnityEngine;

public class NullDataStorage : DataStorage
{
	public override void WriteAllBytes(string name, byte[] bytes) { }

	public override void WriteAllLines(string name, string[] lines) { }

	public override string[] ReadAllLines(string name) { return new string[0]; }

	public override byte[] ReadAllBytes(string name) { return new byte[0]; }
	
	public override void Delete(string name) { }
}
