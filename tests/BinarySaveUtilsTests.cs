/*
 * Round-trips data through BinarySaveUtils: typed values written to one stream and read back in
 * the same order, compression, the XOR encryption, and TryReadBytes on short and decompressing
 * streams. xUnit builds a fresh instance for each test, so the shared stream starts empty every
 * time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ionic.BZip2;
using Utils;
using Xunit;

public class BinarySaveUtilsTests
{
	private MemoryStream stream = new MemoryStream();
	private BinaryWriter writer;

	public BinarySaveUtilsTests()
	{
		TestGame.Reset();
		writer = new BinaryWriter(stream);
	}

	private BinaryReader Reader()
	{
		// Reads a copy of what has been written, from its first byte, whatever position the writer
		// is at.
		return new BinaryReader(new MemoryStream(stream.ToArray()));
	}

	[Fact]
	public void ValuesComeBackAsTheyWereWritten()
	{
		Item.BaseItem item = TestGame.Find<ItemDescription>(60002).CreateItem();
		item.GetComponent<Item.StackableComponent>().count = 3;
		DateTime time = new DateTime(2026, 12, 14, 4, 16, 0, DateTimeKind.Utc);
		BinarySaveUtils.WriteItem(item, writer);
		BinarySaveUtils.WriteDescription(null, writer);
		BinarySaveUtils.WriteDateTime(time, writer);
		BinarySaveUtils.WriteIntList(new List<int> { 4, 5 }, writer);
		BinarySaveUtils.WriteStringList(new List<string> { "a", "b" }, writer);

		BinaryReader reader = Reader();
		Item.BaseItem readItem = BinarySaveUtils.ReadItem(reader);
		// The read item is expected to share the very description object, not a copy of it.
		Assert.Same(item.description, readItem.description);
		Assert.Equal(3, readItem.GetComponent<Item.StackableComponent>().count);
		Assert.Null(BinarySaveUtils.ReadDescription(reader));
		DateTime readTime = BinarySaveUtils.ReadDateTime(reader);
		Assert.Equal(time, readTime);
		// DateTime equality compares only ticks, so the kind needs its own check.
		Assert.Equal(DateTimeKind.Utc, readTime.Kind);
		Assert.Equal(new List<int> { 4, 5 }, BinarySaveUtils.ReadIntList(reader));
		Assert.Equal(new List<string> { "a", "b" }, BinarySaveUtils.ReadStringList(reader));
	}

	[Fact]
	public void CompressionAndXorAreUndone()
	{
		byte[] data = new byte[3000];
		new Random(1).NextBytes(data);
		Assert.Equal(data, BinarySaveUtils.DecompressBytes(BinarySaveUtils.CompressBytes(data)));

		byte[] encrypted = BinarySaveUtils.SimpleReversibleEncrypt(new byte[] { 1, 2, 3, 4 }, "\u0141\u0002\u0003");
		// The expected bytes show each key character giving its low byte, 0x141 giving 0x41, and
		// the key starting over at the fourth byte; the same call undoes it.
		Assert.Equal(new byte[] { 1 ^ 0x41, 2 ^ 2, 3 ^ 3, 4 ^ 0x41 }, encrypted);
		Assert.Equal(new byte[] { 1, 2, 3, 4 }, BinarySaveUtils.SimpleReversibleEncrypt(encrypted, "\u0141\u0002\u0003"));
	}

	[Fact]
	public void TryReadBytesStopsAtTheEndOrTheCount()
	{
		writer.Write(new byte[] { 1, 2, 3 });
		// Asking for ten bytes of a three-byte stream gives the three, not an error.
		Assert.Equal(new byte[] { 1, 2, 3 }, BinarySaveUtils.TryReadBytes(Reader(), 10));

		byte[] data = new byte[6000];
		new Random(2).NextBytes(data);
		BinaryReader reader = new BinaryReader(new BZip2InputStream(new MemoryStream(BinarySaveUtils.CompressBytes(data))));
		Assert.Equal(data[..1000], BinarySaveUtils.TryReadBytes(reader, 1000));
		// Through the decompressing stream the first call is expected to return exactly 1000 bytes
		// and the second the remaining 5000, though 6000 were asked for.
		Assert.Equal(data[1000..], BinarySaveUtils.TryReadBytes(reader, 6000));
	}
}
