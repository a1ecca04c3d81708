/*
 * Checks the byte layout LocalDataStorage writes into a fresh persistent data folder, and round
 * trips through it. The layout is a first byte of 6, the hash length, a SHA-1 of the body, and the
 * body with its first byte checked against XOR with 'E'. Changed, empty or missing files read back
 * as null, and NullDataStorage keeps nothing.
 */
using System.IO;
using System.Security.Cryptography;
using UnityEngine;
using Xunit;

public class LocalDataStorageTests
{
	private LocalDataStorage storage = new LocalDataStorage();
	private byte[] body = { 10, 20, 30, 40 };

	public LocalDataStorageTests()
	{
		TestGame.Reset();
	}

	private string PathOf(string name)
	{
		return Path.Combine(Application.persistentDataPath, name);
	}

	[Fact]
	public void BytesAreWrittenWithFlagsChecksumAndXorAndReadBack()
	{
		storage.WriteAllBytes("save", body);

		byte[] file = File.ReadAllBytes(PathOf("save"));
		// For the four-byte body: 1 leading byte, 1 length byte, 20 hash bytes and 4 body bytes,
		// 26 in all.
		Assert.Equal(1 + 1 + 20 + 4, file.Length);
		Assert.Equal(6, file[0]);
		Assert.Equal(20, file[1]);
		Assert.Equal(SHA1.HashData(body), file[2..22]);
		Assert.Equal((byte)(10 ^ 'E'), file[22]);
		Assert.Equal(body, storage.ReadAllBytes("save"));
	}

	[Fact]
	public void ChangedEmptyOrMissingFilesReadAsNull()
	{
		storage.WriteAllBytes("save", body);
		byte[] file = File.ReadAllBytes(PathOf("save"));
		// Flipping one bit of the stored body makes the read return null instead of altered data.
		file[23] ^= 1;
		File.WriteAllBytes(PathOf("save"), file);
		Assert.Null(storage.ReadAllBytes("save"));

		File.WriteAllBytes(PathOf("save"), new byte[0]);
		Assert.Null(storage.ReadAllBytes("save"));
		Assert.Null(storage.ReadAllBytes("missing"));
	}

	[Fact]
	public void LinesAreWrittenReadAndDeleted()
	{
		storage.WriteAllLines("notes", new string[] { "a", "b" });
		Assert.Equal(new string[] { "a", "b" }, storage.ReadAllLines("notes"));

		storage.Delete("notes");
		Assert.Null(storage.ReadAllLines("notes"));
	}

	[Fact]
	public void NullStorageDiscardsWrites()
	{
		NullDataStorage nullStorage = new NullDataStorage();
		nullStorage.WriteAllBytes("save", body);
		// NullDataStorage returns empty arrays, not null, even for a name just written.
		Assert.Empty(nullStorage.ReadAllBytes("save"));
		Assert.Empty(nullStorage.ReadAllLines("save"));
	}
}
