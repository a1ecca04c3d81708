using System;
using System.IO;
using System.Collections.Generic;
using Ionic.BZip2;

namespace Utils
{
    /// <summary>
    /// Blanket methodology to handle and serialize binary data
    /// </summary>
    public class BinarySaveUtils
    {
        // ----------------------------------
        //    M E T H O D S
        // ----------------------------------
        public BinarySaveUtils() {}

        /// <summary>
        /// Write description object into stream
        /// </summary>
        /// <param name="description">Description to be written</param>
        /// <param name="writer">Writer object for writing to stream</param>
        public static void WriteDescription(Description description, BinaryWriter writer)
        {
            // A null description is stored as -1, and ReadDescription maps -1 back to null, so -1
            // must never be a real id.
            if (description != null)
            {
                writer.Write(description.id);
            }
            else
            {
                writer.Write(-1);
            }
        }

        /// <summary>
        /// Reads a description object from stream and returns it
        /// </summary>
        /// <param name="reader">Reader object for reading from stream</param>
        /// <returns>Corresponding description object as read</returns>
        public static Description ReadDescription (BinaryReader reader)
        {
            int id = reader.ReadInt32();
            if (id != -1)
            {
                return DescriptionDatabase.FindDescription(id);
            }

            return null;
        }

        /// <summary>
        /// Writes the given item to the input stream
        /// </summary>
        /// <param name="item">Item to be written</param>
        /// <param name="writer">Writer object for writing to stream</param>
        public static void WriteItem (Item.BaseItem item, BinaryWriter writer)
        {
            // The description id comes first. ReadItem needs it to create the item before that
            // item reads its own data.
            WriteDescription(item.description, writer);
            item.WriteSaveData(writer);
        }

        /// <summary>
        /// Reads an item object from stream and returns it
        /// </summary>
        /// <param name="reader">Reader object for input stream</param>
        /// <returns>Item instance with write data created from stream</returns>
        public static Item.BaseItem ReadItem (BinaryReader reader)
        {
            ItemDescription itemDescription = ReadDescription(reader) as ItemDescription;
            Item.BaseItem item = itemDescription.CreateItem();
            item.ReadSaveData(reader);

            return item;
        }

        /// <summary>
        /// Writes the given date time to stream
        /// </summary>
        /// <param name="time">Date time to be written</param>
        /// <param name="writer">Writer object for writing to stream</param>
        public static void WriteDateTime (DateTime time, BinaryWriter writer)
        {
            // ToBinary keeps the DateTimeKind along with the ticks as one Int64, and FromBinary
            // restores both.
            writer.Write(time.ToBinary());
        }

        /// <summary>
        /// Reads a datetime object from stream and returns it
        /// </summary>
        /// <param name="reader">Reader object for input stream</param>
        /// <returns>Date time object as described by stream</returns>
        public static DateTime ReadDateTime (BinaryReader reader)
        {
            return DateTime.FromBinary(reader.ReadInt64());
        }

        /// <summary>
        /// Writes the given list of integers to stream
        /// </summary>
        /// <param name="list">List to be written</param>
        /// <param name="writer">Writer object for writing to stream</param>
        public static void WriteIntList(List<int> list, BinaryWriter writer)
        {
            // Int32 count followed by the values, so an empty list is only a zero count. Readers
            // must use the same layout.
            writer.Write(list.Count);
            foreach (int i in list)
            {
                writer.Write(i);
            }
        }

        /// <summary>
        /// Reads a list of ints from stream and returns it
        /// </summary>
        /// <param name="reader">Reader object for input stream</param>
        /// <returns>List object as described by stream</returns>
        public static List<int> ReadIntList(BinaryReader reader)
        {
            int count = reader.ReadInt32();
            List<int> list = new List<int>();
            for (int i = 0; i < count; i++)
            {
                list.Add(reader.ReadInt32());
            }

            return list;
        }

        /// <summary>
        /// Writes the given list of string to stream
        /// </summary>
        /// <param name="list">List to be written</param>
        /// <param name="writer">Writer object for writing to stream</param>
        public static void WriteStringList(List<string> list, BinaryWriter writer) {
            writer.Write(list.Count);
            foreach (string str in list) {
                // BinaryWriter writes each string length-prefixed in UTF-8 and throws on a null
                // entry.
                writer.Write(str);
            }
        }

        /// <summary>
        /// Reads a list of strings from stream and returns it
        /// </summary>
        /// <param name="reader">Reader object for input stream</param>
        /// <returns>List object as described by stream</returns>
        public static List<string> ReadStringList(BinaryReader reader) {
            int count = reader.ReadInt32();
            List<string> list = new List<string>();
            for (int i = 0; i < count; i++) {
                list.Add(reader.ReadString());
            }
            return list;
        }

        /// <summary>
        /// Read bytes from stream until end of stream
        /// </summary>
        /// <param name="fromStream">Stream to read bytes from</param>
        /// <returns>Array containing all bytes read</returns>
        public static byte[] ReadAllRemainingBytes(Stream fromStream)
        {
            // When the stream is seekable, the capacity is set to the remaining length, capped at
            // int.MaxValue.
            MemoryStream output;
            if (fromStream.CanSeek) {
                long length = fromStream.Length - fromStream.Position;
                output = new MemoryStream(length > int.MaxValue ? int.MaxValue : (int)length);
            } else {
                output = new MemoryStream();
            }

            using (output)
            {
                byte[] buffer = new byte[4096];
                int read;
                while ((read = fromStream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    output.Write(buffer, 0, read);
                }

                // The source stream is closed here, so callers must not use it afterwards.
                fromStream.Close();
                return fromStream.CanSeek ? output.GetBuffer() : output.ToArray();
            }
        }

        /// <summary>
        /// Reads the remainder of a stream and uncompresses the data read
        /// </summary>
        /// <param name="fromStream">Stream to read from</param>
        /// <returns>Uncompresed data</returns>
        public static byte[] ReadCompressedBytes(Stream fromStream)
        {
            using (BZip2InputStream output = new BZip2InputStream(fromStream))
            {
                return ReadAllRemainingBytes(output);
            }
        }

        /// <summary>
        /// Returns a decompressed version of the supplied bytes
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static byte[] DecompressBytes(byte[] bytes)
        
        {
            using (MemoryStream input = new MemoryStream(bytes))
            {
                return ReadCompressedBytes(input);
            }
        }

        /// <summary>
        /// Returns a compressed version of the supplied bytes
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static byte[] CompressBytes(byte[] bytes)
        {
            // MemoryStream.ToArray still works after the stream is closed, so this holds even if
            // the compressor closes outerStream.
            using (MemoryStream outerStream = new MemoryStream())
            {
                WriteCompressedBytes(bytes, outerStream);

                return outerStream.ToArray();
            }
        }

        /// <summary>
        /// Write the compressed form of data to the stream
        /// </summary>
        /// <param name="bytes">Bytes to compress</param>
        /// <param name="toStream">Stream to compress to</param>
        public static void WriteCompressedBytes(byte[] bytes, Stream toStream)
        {
            // Disposing the compressor finishes the bzip2 stream. Data in toStream before that
            // point may be incomplete.
            using (BZip2OutputStream outer = new BZip2OutputStream(toStream))
            {
                outer.Write(bytes, 0, bytes.Length);
                outer.Flush();
            }
        }

        /// <summary>
        /// Returns up to count bytes, and fewer if the stream ends first, so callers must check the
        /// length.
        /// </summary>
        public static byte[] TryReadBytes(BinaryReader reader, int count)
        {
            Stream stream = reader.BaseStream;
            if (stream.CanSeek)
            {
                long remaining = stream.Length - stream.Position;
                if (remaining >= count)
                {
                    return reader.ReadBytes(count);
                }
                
                // Short seekable stream: only the bytes that remain are returned.
                return reader.ReadBytes((int)remaining);
            }
            else
            {
                using (MemoryStream output = new MemoryStream())
                {
                    // Chunks are at most 4096 bytes and never more than is still wanted, so
                    // nothing past count is consumed. For example, 5000 is read as 4096 and then
                    // 904.
                    int remaining = Math.Min(count, 4096);
                    byte[] buffer = new byte[remaining];

                    int read;
                    while (
                        count > 0
                        && (read = reader.Read(buffer, 0, remaining)) > 0
                        )
                    {
                        output.Write(buffer, 0, read);
                        count -= read;
                        remaining = Math.Min(count, 4096);
                    }
                    return output.ToArray();
                }
            }
        }

        /// <summary>
        /// Performs a simple array XOR based on encoding key to quickly
        /// obfuscate data
        /// </summary>
        /// <param name="data"> Data to encrypt</param>
        /// <param name="key"> Key used for encoding and decoding</param>
        /// <returns> Encrypted data </returns>
        public static byte[] SimpleReversibleEncrypt(byte[] data, string key) {
            // Create result array
            byte[] result = new byte[data.Length];

            // Convert key into array of bytes
            byte[] keyBytes = ConvertStringToByteArray(key);

            // Loop and encrypt/decrypt
            int i = 0; // Incremented for both data and result array
            // The key repeats. With a 3-byte key, data[4] uses keyBytes[1].
            int j = 0; // Incremented for key bytes
            while (i < data.Length) {
                if (j >= keyBytes.Length) {
                    j = 0; // Loop back for key array
                }
                
                // XOR undoes itself, so calling again with the same key restores the data.
                result[i] = (byte)(data[i] ^ keyBytes[j]);

                i++;
                j++;
            }

            return result; // Return
        }

        /// <summary>
        /// Converts a string into a series of bytes
        /// </summary>
        /// <param name="key"> String key to convert </param>
        /// <returns> String as key bytes </returns>
        private static byte[] ConvertStringToByteArray(string key) {
            // Create new byte array matching string length
            byte[] keyBytes = new byte[key.Length];

            // Loop through string
            int i = 0;
            foreach (char c in key) {
                // Only the low 8 bits of each char are kept, so U+0141 and U+0041 both give 0x41.
                keyBytes[i++] = (byte)(c & 0xFF);
            }

            return keyBytes; // Return
        }
    }
}
