/*
 * Rewrites a tagged table container from input into output. For one signature the work is handed
 * to uhx, which reads and writes the tables itself. For the other, this code reads the header and
 * the table records, sorts the records by tag and gives each one a new 4-byte-aligned offset. It
 * then writes a 12-byte header, one 16-byte directory entry per table and each table's data,
 * decompressed when needed. Any exception, including InvalidDataException from ReadTableData,
 * makes TryWrite return false, possibly after part of the output has been written.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.IO.Compression;

internal static class TableSerializer
{
	private sealed class TableRecord
	{
		internal uint tag;

		internal uint offset;

		internal uint compressedLength;

		internal uint length;

		internal uint checksum;

		/// <summary>
		/// Offset of this table in the written output, set by the layout pass in TryWrite.
		/// </summary>
		internal uint newOffset;

		internal void Read(lkk reader)
		{
			tag = reader.delp();
			offset = reader.delp();
			compressedLength = reader.delp();
			length = reader.delp();
			checksum = reader.delp();
		}
	}

	private sealed class TableRecordComparer : IComparer<TableRecord>
	{
		public int Compare(TableRecord x, TableRecord y)
		{
			return x.tag.CompareTo(y.tag);
		}
	}

	private sealed class TableHeader
	{
		internal uint tag;

		internal uint version;

		internal uint fontRevision;

		internal ushort numTables;

		internal uint searchRange;

		internal ushort entrySelector;

		internal ushort rangeShift;

		internal uint headChecksum;

		internal uint reserved1;

		internal uint reserved2;

		internal uint reserved3;

		internal uint reserved4;

		internal bool Read(lkk reader)
		{
			version = reader.delp();
			fontRevision = reader.delp();
			numTables = reader.delr();
			// A 16-bit field between numTables and searchRange is read and discarded.
			reader.delr();
			searchRange = reader.delp();
			entrySelector = reader.delr();
			rangeShift = reader.delr();
			headChecksum = reader.delp();
			reserved1 = reader.delp();
			reserved2 = reader.delp();
			reserved3 = reader.delp();
			reserved4 = reader.delp();
			return true;
		}
	}

	private static int Align4(int value)
	{
		// Rounds up to a multiple of 4: 13 gives 16, and 16 stays 16.
		return value + 3 & -4;
	}

	/// <summary>
	/// Returns the largest n with 2^n &lt;= value: 10 gives 3, 8 gives 3.
	/// </summary>
	private static int Log2(int value)
	{
		int num = 0;
		while (Math.Pow(2.0, num + 1) <= (double)value)
		{
			num++;
		}
		return num;
	}

	public static bool TryWrite(ICompressionFactory factory, Stream input, Stream output)
	{
		try
		{
			lkk reader = new lkk(input);
			BinaryWriter writer = new BinaryWriter(output);
			uint signature = reader.delp();
			if (signature == 2001684018u)
			{
				uhx converter = new uhx(input, factory);
				SortedDictionary<string, cdr> tables = converter.ezzl();
				converter.ezzm(tables, (cdr table) => 8L, converter.ezzg.dycf, output);
				return true;
			}
			if (signature != 2001684038u)
			{
				return false;
			}
			TableHeader header = new TableHeader();
			// Read starts after the signature, so the signature is stored here.
			header.tag = signature;
			if (!header.Read(reader))
			{
				return false;
			}
			TableRecord[] records = new TableRecord[header.numTables];
			for (int i = 0; i < records.Length; i++)
			{
				TableRecord record = new TableRecord();
				record.Read(reader);
				records[i] = record;
			}
			Array.Sort(records, new TableRecordComparer());
			// Data starts after 12 header bytes and 16 bytes per directory entry; 10 tables give
			// 12 + 160 = 172, already aligned.
			int position = 12 + header.numTables * 16;
			foreach (TableRecord record in records)
			{
				position = Align4(position);
				record.newOffset = (uint)position;
				position += (int)record.length;
			}
			writer.Write(gxp.camp(header.version));
			ushort tableCount = header.numTables;
			writer.Write(gxp.camr(tableCount));
			ushort entrySelector = (ushort)Log2(tableCount);
			// For 10 tables, entrySelector is 3 and searchRange is 16 << 3 = 128, so the value
			// written below is 160 - 128 = 32.
			ushort searchRange = (ushort)(16 << entrySelector);
			writer.Write(gxp.camr(searchRange));
			writer.Write(gxp.camr(entrySelector));
			writer.Write(gxp.camr((ushort)(tableCount * 16 - searchRange)));
			foreach (TableRecord record in records)
			{
				writer.Write(gxp.camp(record.tag));
				writer.Write(gxp.camp(record.checksum));
				writer.Write(gxp.camp(record.newOffset));
				writer.Write(gxp.camp(record.length));
			}
			foreach (TableRecord record in records)
			{
				// Zero bytes fill any gap between the current position and the table's aligned
				// offset.
				int padding = (int)((long)record.newOffset - writer.BaseStream.Position);
				if (padding > 0)
				{
					writer.Write(new byte[padding]);
				}
				writer.Write(ReadTableData(factory, reader, record));
			}
			output.Flush();
			return true;
		}
		catch (Exception)
		{
			return false;
		}
	}

	private static byte[] ReadTableData(ICompressionFactory factory, lkk reader, TableRecord record)
	{
		Stream source = reader.delm();
		// Rejects a record whose stored bytes run past the end of the source; the long sum cannot
		// overflow as a uint sum could.
		if ((long)record.offset + record.compressedLength > source.Length)
		{
			throw new InvalidDataException();
		}
		source.Seek(record.offset, SeekOrigin.Begin);
		byte[] data = reader.delx((int)record.compressedLength);
		// If length is no larger than the stored size, the bytes are returned as read; otherwise
		// they are decompressed to exactly length bytes.
		if (record.length > record.compressedLength)
		{
			if (record.length > int.MaxValue)
			{
				throw new InvalidDataException();
			}
			mvi codec = factory.CreateCodec(new MemoryStream(data), CompressionMode.Decompress);
			int expected = (int)record.length;
			MemoryStream decompressed = new MemoryStream();
			byte[] buffer = new byte[81920];
			while (decompressed.Length < expected)
			{
				// Never asks for more than remains: for 100000 expected bytes the reads ask for
				// 81920 and then 18080.
				int read = codec.Read(buffer, 0, (int)Math.Min(buffer.Length, expected - decompressed.Length));
				if (read <= 0)
				{
					break;
				}
				decompressed.Write(buffer, 0, read);
			}
			// A codec that ends early and yields fewer bytes than expected is rejected.
			if (decompressed.Length != expected)
			{
				throw new InvalidDataException();
			}
			data = decompressed.ToArray();
		}
		return data;
	}
}
