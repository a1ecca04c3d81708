using System.IO;

/// <summary>
/// A save as the cloud keeps it: the device and game version that wrote it, the file's name and
/// its bytes.
/// </summary>
public class CloudData
{
	public string deviceKey;
	public string appVersion;
	public string name;
	public byte[] data;
	
	public CloudData(string deviceKey, string appVersion)
	{
		this.deviceKey = deviceKey;
		this.appVersion = appVersion;
	}
	
	public byte[] WriteData()
	{
		using (MemoryStream stream = new MemoryStream())
		{
			BinaryWriter writer = new BinaryWriter(stream);
			writer.Write(deviceKey);
			writer.Write(appVersion);
			writer.Write(name);
			writer.Write(data.Length);
			writer.Write(data);
			
			return stream.ToArray();
		}
	}
	
	public void ReadData(byte[] bytes)
	{
		using (BinaryReader reader = new BinaryReader(new MemoryStream(bytes)))
		{
			deviceKey = reader.ReadString();
			appVersion = reader.ReadString();
			name = reader.ReadString();
			data = reader.ReadBytes(reader.ReadInt32());
		}
	}
}
