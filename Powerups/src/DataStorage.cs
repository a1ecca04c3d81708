/// <summary>
/// Where the game keeps its files, each by name.
/// </summary>
public abstract class DataStorage
{
	public abstract void WriteAllBytes(string name, byte[] bytes);
	
	public abstract void WriteAllLines(string name, string[] lines);
	
	public abstract string[] ReadAllLines(string name);
	
	public abstract byte[] ReadAllBytes(string name);
	
	public abstract void Delete(string name);
}
