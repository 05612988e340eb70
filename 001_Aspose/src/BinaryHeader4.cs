/*
 * Plain holder of header fields, each initialised to a fixed default value, with no behaviour of
 * its own.
 */
using System;

internal sealed class BinaryHeader4
{
	internal Guid ClassId = new Guid(StringTable.xjd(-301173377));

	internal uint MinorVersion = 4u;

	internal uint HeaderSize = 44u;

	internal uint reserved;

	internal uint SectorSize = 16u;

	internal uint ByteOrder = 1u;

	internal uint SectorShift = 7u;

	internal uint NoStream = uint.MaxValue;
}
