using System.IO;

/// <summary>
/// Writes and reads a file's lines by path.
/// </summary>
public static class SSFile
{
	public static void WriteAllLines(string path, string[] lines)
	{
		File.WriteAllLines(path, lines);
	}
	
	public static string[] ReadAllLines(string path)
	{
		return File.ReadAllLines(path);
	}
}
