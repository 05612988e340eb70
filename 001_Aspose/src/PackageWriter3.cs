/*
 * Holds a byte range, read from a stream, taken as a whole array, or given as array, offset and
 * length, and writes it as one archive entry named by tvg.
 */
using System;
using System.Diagnostics;
using System.IO;

internal sealed class PackageWriter3 : RelationshipItem
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private byte[] data;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int offset;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int length;

	internal PackageWriter3(Stream tempIn)
	{
		data = StreamUtilities.ReadStreamBytes(tempIn, false);
		length = data.Length;
	}

	internal PackageWriter3(byte[] tempIn)
	{
		data = tempIn;
		offset = 0;
		length = ((tempIn != null) ? tempIn.Length : 0);
	}

	internal PackageWriter3(byte[] tempIn, int pos, int size)
	{
		data = tempIn;
		offset = pos;
		length = size;
	}

	internal override void WriteTo(ArchiveEntryStream arc)
	{
		WriteEntry(arc, tvg, data, offset, length);
	}

	/// <summary>
	/// Creates the entry, passes the current local time to vqt, writes the range and flushes, in
	/// that order.
	/// </summary>
	internal static void WriteEntry(ArchiveEntryStream arc, string name, byte[] data, int start, int len)
	{
		arc.CreateEntry(name).vqt(DateTime.Now);
		arc.Write(data, start, len);
		arc.Flush();
	}
}
