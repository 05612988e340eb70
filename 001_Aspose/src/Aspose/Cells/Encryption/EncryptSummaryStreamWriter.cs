/*
 * Packs selected root entries of a compound file into one encrypted stream named "encryption", and
 * unpacks them again. EncryptSummaryStream passes each chosen entry to EncryptStream, which
 * appends the encrypted bytes and records a descriptor. It then appends a directory of those
 * descriptors and overwrites an 8-byte header with the directory's offset and size.
 * DecryptSummaryStream reads the header, then the directory, then each entry, and restores streams
 * and nested storages into the root. The header and directory use ExcelEncryptBlock with block 0,
 * and each entry uses its own block number.
 */
using System;
using System.Collections;
using Aspose.Cells.Internal.Porting;
using Aspose.Ss;

namespace Aspose.Cells.Encryption
{
    internal class EncryptSummaryStreamWriter
    {
        /// <summary>
        /// Reads the header from the stream's current position, which must be the start of the
        /// packed layout.
        /// </summary>
        internal static void DecryptSummaryStream(System.IO.Stream stream, FileSystem fs, BIFF8XEncrypter encrypter)
        {
            byte[] array = new byte[8];
            stream.Read(array, 0, 8);
            // The decoded header holds the directory offset in bytes 0 to 3 and its length in
            // bytes 4 to 7.
            array = encrypter.ExcelEncryptBlock(array, (uint)0);
            int num = BitConverter.ToInt32(array, 0);
            int num2 = BitConverter.ToInt32(array, 4);
            int i = num;
            array = new byte[num2];
            stream.Seek((long)i, System.IO.SeekOrigin.Begin);
            stream.Read(array, 0, array.Length);
            array = encrypter.ExcelEncryptBlock(array, (uint)0);
            EncryptedStreamDescriptor[] array2 = null;
            i = 0;
            // Directory layout: a 4-byte count, then for each entry a 4-byte offset, 4-byte size,
            // 2-byte block, 1-byte name length in characters, a flag byte whose bit 0 marks a
            // plain stream, 4 reserved bytes, the UTF-16 name and a 2-byte terminator. The entry
            // "XML" therefore takes 18 + 6 = 24 bytes.
            int num3 = BitConverter.ToInt32(array, i);
            i += 4;
            array2 = new EncryptedStreamDescriptor[num3];
            for (int j = 0; j < num3; j++)
            {
                EncryptedStreamDescriptor encryptedStreamDescriptor = new EncryptedStreamDescriptor();
                encryptedStreamDescriptor.StreamOffset = BitConverter.ToInt32(array, i);
                encryptedStreamDescriptor.StreamSize = BitConverter.ToInt32(array, i + 4);
                i += 8;
                encryptedStreamDescriptor.Block = (int)BitConverter.ToInt16(array, i);
                i += 2;
                int num4 = (int)array[i];
                i++;
                encryptedStreamDescriptor.IsStream = ((array[i] & 1) != 0);
                i++;
                i += 4;
                encryptedStreamDescriptor.StreamName = System.Text.Encoding.Unicode.GetString(array, i, num4 * 2);
                i += num4 * 2 + 2;
                array2[j] = encryptedStreamDescriptor;
            }
            if (array2 == null)
            {
                return;
            }
            for (int j = 0; j < array2.Length; j++)
            {
                EncryptedStreamDescriptor encryptedStreamDescriptor2 = array2[j];
                stream.Seek((long)encryptedStreamDescriptor2.StreamOffset, System.IO.SeekOrigin.Begin);
                array = new byte[encryptedStreamDescriptor2.StreamSize];
                stream.Read(array, 0, array.Length);
                array = encrypter.ExcelEncryptBlock(array, (uint)encryptedStreamDescriptor2.Block);
                if (encryptedStreamDescriptor2.IsStream)
                {
                    System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(array.Length);
                    memoryStream.Write(array, 0, array.Length);
                    fs.Root.Add(encryptedStreamDescriptor2.StreamName, memoryStream);
                }
                else
                {
                    FileSystem fileSystem = null;
                    // An entry flagged as storage is parsed as a compound file. If parsing throws,
                    // the exception is swallowed and the bytes are kept as a plain stream under
                    // the same name.
                    try
                    {
                        fileSystem = new FileSystem(new System.IO.MemoryStream(array));
                    }
                    catch
                    {
                    }
                    if (fileSystem != null)
                    {
                        fs.Root[encryptedStreamDescriptor2.StreamName] = fileSystem.Root;
                    }
                    else
                    {
                        fs.Root[encryptedStreamDescriptor2.StreamName] = new System.IO.MemoryStream(array);
                    }
                }
            }
        }

        /// <summary>
        /// Only XML, Ctls and 11-character names starting with MBD or LNK are packed. If none
        /// exist, nothing changes and no encryption stream is added, even when
        /// encryptDocumentProperties is set.
        /// </summary>
        internal static void EncryptSummaryStream(FileSystem fs, BIFF8XEncrypter encrypter, bool encryptDocumentProperties)
        {
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
            byte[] buffer = new byte[8];
            // Reserves 8 header bytes, which are overwritten once the directory's offset and size
            // are known.
            memoryStream.Write(buffer, 0, 8);
            ArrayList arrayList = new ArrayList();
            foreach (string text in fs.Root.Keys)
            {
                if (text == "XML" || text == "Ctls")
                {
                    EncryptSummaryStreamWriter.EncryptStream(memoryStream, fs, text, arrayList, encrypter);
                }
                else
                {
                    if (text.Length == 11)
                    {
                        if (text.StartsWith("MBD") || text.StartsWith("LNK"))
                        {
                            EncryptSummaryStreamWriter.EncryptStream(memoryStream, fs, text, arrayList, encrypter);
                        }
                    }
                }
            }
            if (arrayList.Count == 0)
            {
                return;
            }
            if (encryptDocumentProperties)
            {
                // The summary information is packed last, so it gets the next block number.
                EncryptSummaryStreamWriter.EncryptStream(memoryStream, fs, "\u0005SummaryInformation", arrayList, encrypter);
            }
            int num = (int)memoryStream.Position;
            System.IO.MemoryStream memoryStream2 = new System.IO.MemoryStream();
            memoryStream2.Write(BitConverter.GetBytes(arrayList.Count), 0, 4);
            // Entries are removed from the root only here, after the enumeration of its keys has
            // finished.
            foreach (EncryptedStreamDescriptor encryptedStreamDescriptor in arrayList)
            {
                fs.Root.Remove(encryptedStreamDescriptor.StreamName);
                memoryStream2.Write(BitConverter.GetBytes(encryptedStreamDescriptor.StreamOffset), 0, 4);
                memoryStream2.Write(BitConverter.GetBytes(encryptedStreamDescriptor.StreamSize), 0, 4);
                // BitConverter gives 4 bytes for the int block number, and only the first two are
                // written to match the ToInt16 read. The name length is cast to a single byte.
                memoryStream2.Write(BitConverter.GetBytes(encryptedStreamDescriptor.Block), 0, 2);
                memoryStream2.WriteByte((byte)encryptedStreamDescriptor.StreamName.Length);
                memoryStream2.WriteByte((byte)(encryptedStreamDescriptor.IsStream ? 1 : 0));
                // The reserved bytes and the 2-byte terminator after the name come from the header
                // buffer, which is still all zero at this point.
                memoryStream2.Write(buffer, 0, 4);
                memoryStream2.Write(System.Text.Encoding.Unicode.GetBytes(encryptedStreamDescriptor.StreamName), 0, encryptedStreamDescriptor.StreamName.Length * 2);
                memoryStream2.Write(buffer, 0, 2);
            }
            int num2 = (int)memoryStream2.Length;
            byte[] array = memoryStream2.ToArray();
            array = encrypter.ExcelEncryptBlock(array, (uint)0);
            memoryStream.Write(array, 0, array.Length);
            // The header gets the directory offset and length, is encrypted with block 0 and is
            // written over the reserved bytes. The stream is then rewound before it is added to
            // the root.
            Array.Copy(BitConverter.GetBytes(num), 0, buffer, 0, 4);
            Array.Copy(BitConverter.GetBytes(num2), 0, buffer, 4, 4);
            buffer = encrypter.ExcelEncryptBlock(buffer, (uint)0);
            memoryStream.Seek(0L, System.IO.SeekOrigin.Begin);
            memoryStream.Write(buffer, 0, 8);
            memoryStream.Seek(0L, System.IO.SeekOrigin.Begin);
            fs.Root.Add("encryption", memoryStream);
        }

        /// <summary>
        /// Block is the entry's 1-based position in descriptors, leaving block 0 for the header and
        /// directory. The first entry's offset is 8 because of the reserved header.
        /// </summary>
        private static void EncryptStream(System.IO.MemoryStream ms, FileSystem fs, string key, ArrayList descriptors, BIFF8XEncrypter encrypter)
        {
            EncryptedStreamDescriptor encryptedStreamDescriptor = new EncryptedStreamDescriptor();
            descriptors.Add(encryptedStreamDescriptor);
            encryptedStreamDescriptor.StreamName = key;
            encryptedStreamDescriptor.Block = descriptors.Count;
            encryptedStreamDescriptor.StreamOffset = (int)ms.Position;
            object obj = fs.Root[key];
            System.IO.Stream stream = null;
            // Storages are serialised to a compound file image; any other value must be a
            // MemoryStream, or the cast throws.
            if (obj is MemoryStorage)
            {
                stream = new System.IO.MemoryStream();
                FileSystem fileSystem = new FileSystem((MemoryStorage)obj);
                fileSystem.Save(stream);
                stream.Seek(0L, System.IO.SeekOrigin.Begin);
                encryptedStreamDescriptor.IsStream = false;
            }
            else
            {
                stream = (System.IO.MemoryStream)obj;
                encryptedStreamDescriptor.IsStream = true;
            }
            byte[] array = PalStreamUtil.CopyStreamToByteArray(stream, false);
            array = encrypter.ExcelEncryptBlock(array, (uint)encryptedStreamDescriptor.Block);
            encryptedStreamDescriptor.StreamSize = array.Length;
            ms.Write(array, 0, array.Length);
        }
    }
}
