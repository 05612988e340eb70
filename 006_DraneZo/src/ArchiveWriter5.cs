/*
 * Rebuilds a table file from an input that starts with one of two known header values. It returns
 * false for any other value, for a failed size check or for any exception. For the second value it
 * reads the header and entry records, sorts them by id, gives each table a 4-byte-aligned offset
 * after the directory, and writes the directory big-endian. It then copies each table,
 * decompressing it when its original size is larger than its stored size. For the first value the
 * whole input goes to SymbolTableWriter2.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

internal static class ArchiveWriter5
{
	/// <summary>
	/// Adds 3 and clears the low two bits to round up to a multiple of 4, so 13 gives 16 and 16
	/// stays 16.
	/// </summary>
	private static int Align4(int value)
	{
		return value + 3 & -4;
	}

	/// <summary>
	/// Returns the largest i with 2^i &lt;= count. Five entries give a result of 2, four give 2,
	/// while zero or one entry gives 0.
	/// </summary>
	private static int GetEntrySelector(int count)
	{
		int i;
		for (i = 0; Math.Pow(2.0, (double)(i + 1)) <= (double)count; i++)
		{
		}
		return i;
	}

	public static bool WriteArchive(ICompressionFactory compressionFactory, Stream input, Stream output)
	{
		bool result;
		try
		{
			BigEndianReader2 reader = new BigEndianReader2(input);
			BinaryWriter writer = new BinaryWriter(output);
			uint num = reader.bhfc();
			bool flag = num == 2001684018U;
			if (flag)
			{
				SymbolTableWriter2 symbolWriter = new SymbolTableWriter2(input, compressionFactory);
				SortedDictionary<string, Symbol> sortedDictionary = symbolWriter.bqru();
				// bqrv is given a size of 8 bytes for every symbol.
				SymbolTableWriter2.SizeResolver sizeResolver = symbol => 8L;
				symbolWriter.bqrv(sortedDictionary, sizeResolver, symbolWriter.bqrp.asqn, output);
				result = true;
			}
			else
			{
				bool flag2 = num == 2001684038U;
				if (flag2)
				{
					ArchiveWriter5.ArchiveHeader header = new ArchiveWriter5.ArchiveHeader
					{
						magic = num
					};
					bool flag3 = !header.ReadHeader(reader);
					if (flag3)
					{
						result = false;
					}
					else
					{
						ArchiveWriter5.ArchiveEntry[] array = new ArchiveWriter5.ArchiveEntry[(int)header.entryCount];
						for (ushort num2 = 0; num2 < array.Length; num2 += 1)
						{
							ArchiveWriter5.ArchiveEntry entry = new ArchiveWriter5.ArchiveEntry();
							entry.ReadFrom(reader);
							array[num2] = entry;
						}
						// Sorting by id sets both the directory order and the order of the table
						// data.
						Array.Sort<ArchiveWriter5.ArchiveEntry>(array, new ArchiveWriter5.EntryComparer());
						// Table data starts after the 12-byte header and 16 bytes per directory
						// record, which is what the writes below produce, so 3 entries start at
						// 60.
						int num3 = (int)(12 + header.entryCount * 16);
						ArchiveWriter5.ArchiveEntry[] array2 = array;
						for (int i = 0; i < array2.Length; i++)
						{
							ArchiveWriter5.ArchiveEntry entry2 = array2[i];
							num3 = ArchiveWriter5.Align4(num3);
							// Fails when a table would reach past stringOffset, capped at
							// int.MaxValue, or when its stored bytes would run past the end of the
							// input.
							bool flag5 = (long)num3 + (long)entry2.originalSize > Math.Min((long)header.stringOffset, (long)int.MaxValue) || (long)entry2.storedSize > input.Length - (long)entry2.sourceOffset;
							if (flag5)
							{
								return false;
							}
							entry2.dataOffset = (uint)num3;
							num3 += (int)entry2.originalSize;
						}
						writer.Write(BitUtilities.ReverseUInt32Bytes(header.tableSize));
						ushort entryCount = header.entryCount;
						writer.Write(BitUtilities.ReverseUInt16Bytes(entryCount));
						// With 5 entries the selector is 2, the next field is 16 * 2^2 = 64, and
						// the last is 5 * 16 - 64 = 16.
						ushort num4 = (ushort)ArchiveWriter5.GetEntrySelector((int)entryCount);
						ushort num5 = (ushort)(16 << (int)num4);
						writer.Write(BitUtilities.ReverseUInt16Bytes(num5));
						writer.Write(BitUtilities.ReverseUInt16Bytes(num4));
						writer.Write(BitUtilities.ReverseUInt16Bytes((ushort)((int)entryCount * 16 - (int)num5)));
						array2 = array;
						for (int i = 0; i < array2.Length; i++)
						{
							ArchiveWriter5.ArchiveEntry entry3 = array2[i];
							writer.Write(BitUtilities.ReverseUInt32Bytes(entry3.id));
							writer.Write(BitUtilities.ReverseUInt32Bytes(entry3.flags));
							writer.Write(BitUtilities.ReverseUInt32Bytes(entry3.dataOffset));
							writer.Write(BitUtilities.ReverseUInt32Bytes(entry3.originalSize));
						}
						array2 = array;
						for (int i = 0; i < array2.Length; i++)
						{
							ArchiveWriter5.ArchiveEntry entry4 = array2[i];
							// Offsets were counted from zero, so zero bytes pad the output from
							// its current position up to each table's offset. The output must
							// therefore start at position 0.
							int num6 = (int)(entry4.dataOffset - (uint)writer.BaseStream.Position);
							bool flag4 = num6 > 0;
							if (flag4)
							{
								writer.Write(new byte[num6]);
							}
							writer.Write(ArchiveWriter5.ReadTableData(compressionFactory, reader, entry4));
						}
						output.Flush();
						result = true;
					}
				}
				else
				{
					result = false;
				}
			}
		}
		catch (Exception)
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Seeks to sourceOffset and reads storedSize bytes. Only when originalSize is larger are those
	/// bytes inflated through the factory into an originalSize buffer with repeated Read calls; otherwise
	/// they are returned as stored.
	/// </summary>
	private static byte[] ReadTableData(ICompressionFactory compressionFactory, BigEndianReader2 reader, ArchiveWriter5.ArchiveEntry entry)
	{
		reader.bhez().Seek((long)((ulong)entry.sourceOffset), SeekOrigin.Begin);
		byte[] array = reader.bhfk((int)entry.storedSize);
		bool flag = entry.originalSize > entry.storedSize;
		if (flag)
		{
			Decompressor decompressor = compressionFactory.WrapStream(new MemoryStream(array), CompressionMode.Decompress);
			byte[] array2;
			byte[] array3 = array2 = new byte[(int)entry.originalSize];
			int num = 0;
			int num2;
			while (num < array3.Length && (num2 = decompressor.Read(array2, num, array3.Length - num)) > 0)
			{
				num += num2;
			}
			array = array3;
		}
		return array;
	}

	private sealed class ArchiveEntry
	{
		internal void ReadFrom(BigEndianReader2 reader)
		{
			this.id = reader.bhfc();
			this.sourceOffset = reader.bhfc();
			this.storedSize = reader.bhfc();
			this.originalSize = reader.bhfc();
			this.flags = reader.bhfc();
		}

		internal uint id;

		internal uint sourceOffset;

		internal uint storedSize;

		internal uint originalSize;

		internal uint flags;

		internal uint dataOffset;
	}

	private sealed class EntryComparer : IComparer<ArchiveWriter5.ArchiveEntry>
	{
		public int Compare(ArchiveWriter5.ArchiveEntry x, ArchiveWriter5.ArchiveEntry y)
		{
			return x.id.CompareTo(y.id);
		}
	}

	private sealed class ArchiveHeader
	{
		/// <summary>
		/// Reads the fields in stream order, skips one 16-bit value after entryCount, and always
		/// returns true.
		/// </summary>
		internal bool ReadHeader(BigEndianReader2 reader)
		{
			this.tableSize = reader.bhfc();
			this.length = reader.bhfc();
			this.entryCount = reader.bhfe();
			reader.bhfe();
			this.stringOffset = reader.bhfc();
			this.groupCount = reader.bhfe();
			this.flagsValue = reader.bhfe();
			this.valueA = reader.bhfc();
			this.valueB = reader.bhfc();
			this.valueC = reader.bhfc();
			this.valueD = reader.bhfc();
			this.valueE = reader.bhfc();
			return true;
		}

		internal uint magic;

		internal uint tableSize;

		internal uint length;

		internal ushort entryCount;

		internal uint stringOffset;

		internal ushort groupCount;

		internal ushort flagsValue;

		internal uint valueA;

		internal uint valueB;

		internal uint valueC;

		internal uint valueD;

		internal uint valueE;
	}
}
