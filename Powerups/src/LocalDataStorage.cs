/*
 * Saves named files under the persistent data path, and on Android also to a fixed backup
 * directory; the backup is read only when the main file is missing. Byte files hold a one-byte
 * flag header, an optional length-prefixed SHA-1 of the plain data, then the body, which is
 * encrypted whenever the key constant is non-empty. Reading reverses these steps and returns null
 * for a missing file, a checksum mismatch or any exception.
 */
using UnityEngine;
using System.IO;
using System.Security.Cryptography;
using System;

public class LocalDataStorage : DataStorage
{
	private const byte HEADER_USE_COMPRESSION = 1;

	private const byte HEADER_USE_ENCRYPTION = 2;

	private const byte HEADER_USE_CHECKSUM = 4;

	private const string ENCRYPTION_KEY = "ENCRYPTION_KEY_PLACEHOLDER";

	private const string ANDROID_BACKUP_PATH = "/data/data/com.melvadex.bradevio/files/";

	// Override abstract functions

	public override void WriteAllBytes(string name, byte[] bytes)
	{
		byte[] fileBytes = null;

		using (MemoryStream fileStream = new MemoryStream())
		{
			// Configs
			byte headerConfigs = 0;
			
			// Get SHA1 to verify integrity
			byte[] checksum = ComputeSHA1(bytes);
			// SHA-1 yields 20 bytes, so with encryption on the header is 4 | 2 = 6, and 1 + 1 + 20
			// bytes precede the body.
			if(checksum != null)
			{
				headerConfigs |= HEADER_USE_CHECKSUM;
			}

			// If write encrypted
			if(!String.IsNullOrEmpty(ENCRYPTION_KEY))
			{
				headerConfigs |= HEADER_USE_ENCRYPTION;

				// The checksum is taken before encryption, so it covers the plain bytes the reader
				// gets back after decrypting.
				bytes = Utils.BinarySaveUtils.SimpleReversibleEncrypt(bytes, ENCRYPTION_KEY);
			}
			fileStream.WriteByte(headerConfigs);
			
			// SHA1 Checksum
			if(checksum != null)
			{
				// Write checksum
				fileStream.WriteByte((byte)checksum.Length);
				fileStream.Write(checksum, 0, checksum.Length);
			}
			
			// BODY
			fileStream.Write(bytes, 0, bytes.Length);
			
			fileStream.Flush();
			
			fileBytes = fileStream.ToArray();
		}
					
		// Write to PersistentDataPath
		if(fileBytes != null)
		{
			// Main write
			WriteBytesToFile(fileBytes, GetFilePath(name));

			// Backup write
			string backupPath = GetBackupFilePath(name);
			if(backupPath != null)
			{
				// Both copies receive identical bytes; a failed write to either is swallowed
				// inside WriteBytesToFile.
				WriteBytesToFile(fileBytes, backupPath);
			}
		}
	}

	private void WriteBytesToFile(byte[] bytes, string path)
	{
		try
		{
			using (FileStream fileStream = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write))
			{
				fileStream.Write(bytes, 0, bytes.Length);
				// OpenOrCreate keeps the tail of an older, longer file, so the length is cut to
				// the new size; writing 50 bytes over 80 would otherwise leave 30 stale bytes.
				fileStream.SetLength(bytes.LongLength);
				fileStream.Flush();
			}
		}
		catch{}
	}
	
	private byte[] ComputeSHA1(byte[] data)
	{
		SHA1 sha1 = new SHA1CryptoServiceProvider();
		return sha1.ComputeHash(data);
	}

	/// <summary>
	/// Equal references, including two nulls, match; otherwise both arrays must be non-null, of the
	/// same length and byte-for-byte identical.
	/// </summary>
	private bool CompareChecksum(byte[] checksum1, byte[] checksum2)
	{
		// All NULL, so no checksum, so just return true and go on
		if(checksum1 == checksum2)
			return true;


		// One is NULL, so mismatch
		if(checksum1 == null || checksum2 == null)
			return false;


		// Diferrent lengths (normally, shouldnt happen)
		if(checksum1.Length != checksum2.Length)
			return false;


		for(int i=0;i<checksum1.Length;i++)
		{
			if(checksum1[i] != checksum2[i])
				return false;
		}

		return true;
	}

	public override void WriteAllLines(string name, string[] lines)
	{
		SSFile.WriteAllLines(GetFilePath(name), lines);
		
		string backupPath = GetBackupFilePath(name);
		
		if(backupPath != null)
		{
			SSFile.WriteAllLines(backupPath, lines);
		}
	}
	
	public override string[] ReadAllLines(string name)
	{
		string filePath = GetFilePath(name);
		
		// Falls back to the backup path. Off Android that path is null, File.Exists returns false,
		// and the method returns null.
		if(!System.IO.File.Exists(filePath))
		{
			filePath = GetBackupFilePath(name);
		}
		
		if(System.IO.File.Exists(filePath))
		{
			return SSFile.ReadAllLines(filePath);
		}
		
		return null;
	}
	
	public override byte[] ReadAllBytes(string name)
	{
		try
		{
			string filePath = GetFilePath(name);
			
			if(!System.IO.File.Exists(filePath))
			{
				filePath = GetBackupFilePath(name);
			}
			
			if(System.IO.File.Exists(filePath))
			{
				// Any read or decode exception lands in the catch below and yields null.
				using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
				{
					// headers
					int headerConfigs = fileStream.ReadByte();
					
					// CHECK CHECKSUM
					byte[] checksum = null;
					if((headerConfigs & HEADER_USE_CHECKSUM) != 0)
					{
						int length = fileStream.ReadByte();
						checksum = new byte[length];
						fileStream.Read(checksum, 0, length);
					}
					
					byte[] bytes = Utils.BinarySaveUtils.ReadAllRemainingBytes(fileStream);
					
					if((headerConfigs & HEADER_USE_ENCRYPTION) != 0)
					{
						// The same routine that encrypted the body is called again to restore it,
						// before any flagged decompression.
						bytes = Utils.BinarySaveUtils.SimpleReversibleEncrypt(bytes, ENCRYPTION_KEY);
					}
					
					if((headerConfigs & HEADER_USE_COMPRESSION) != 0)
					{
						bytes = Utils.BinarySaveUtils.DecompressBytes(bytes);
					}
					
					// The hash is recomputed over the fully decoded bytes and compared with the
					// stored one; a mismatch falls through to null.
					if(checksum == null || CompareChecksum(checksum, ComputeSHA1(bytes)))
					{
						return bytes;
					}
				}
			}
		}
		catch(Exception)
		{
		}
		
		return null;
	}

	// Assists

	private string GetFilePath(string name)
	{
		return Application.persistentDataPath + "/" + name;
	}

	private string GetBackupFilePath(string name)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			return ANDROID_BACKUP_PATH + name;
		}

		return null;
	}
	
	#region Deletion
	
	/// <summary>
	/// Deletes the main file and, where one exists, the backup copy.
	/// </summary>
	public override void Delete(string name)
	{
		string path = GetFilePath(name);
		
		if(System.IO.File.Exists(path))
		{
			System.IO.File.Delete(path);
		}
		
		path = GetBackupFilePath(name);

		if(System.IO.File.Exists(path))
		{
			System.IO.File.Delete(path);
		}
	}
		
	#endregion
}
