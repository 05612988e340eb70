/*
 * Models one fixed 128-byte directory record. It holds a 64-byte UTF-16 name field and its byte
 * length, a kind, a flag, three uint links, a 16-byte class id, state bits, two 64-bit timestamps,
 * a start sector and a size. The BinaryReader constructor parses a record at the stream's current
 * position, and WriteTo emits the same layout in the same order, so the two must change together.
 * The other constructors build new root, storage or sized entries whose links are unset.
 */
using System;
using System.IO;
using System.Text;

internal sealed class ArchiveEntryHeader
{
	internal string name;
	internal EntryKind kind;
	internal EntryFlag flag;
	internal uint leftSibling;
	internal uint rightSibling;
	internal uint thirdOffset;
	internal Guid classId;
	internal uint stateBits;
	internal long createdTicks;
	internal long modifiedTicks;
	internal uint startSector;
	internal long size;
	internal bool isDirty;
	/// <summary>
	/// Unset links and the unset start sector use uint.MaxValue (4294967295).
	/// </summary>
	internal ArchiveEntryHeader()
	{
		kind = EntryKind.Empty;
		flag = EntryFlag.Black;
		leftSibling = 4294967295U;
		rightSibling = 4294967295U;
		thirdOffset = 4294967295U;
		classId = Guid.Empty;
	}

	internal ArchiveEntryHeader(string e, bool f, Guid i) : this()
	{
		name = e;
		kind = f ? EntryKind.Root : EntryKind.Storage;
		classId = i;
		// -1 cast to uint is uint.MaxValue, so a root gets that marker while a storage starts at
		// sector 0.
		startSector = (uint)(f ? -1 : 0);
	}

	internal ArchiveEntryHeader(string e, EntryKind f, long i) : this()
	{
		name = e;
		kind = f;
		size = i;
		startSector = 4294967295U;
	}

	/// <summary>
	/// Unlike the other constructors this one does not chain to the default one, so every field it
	/// leaves unread keeps its zero default.
	/// </summary>
	internal ArchiveEntryHeader(BinaryReader e)
	{
		int f = (int)e.BaseStream.Position;
		byte[] i = e.ReadBytes(64);
		// A short read of under 64 bytes returns with every field still at its default.
		if (i.Length < 64)
		{
			return;
		}
		// The stored length is in bytes and counts a two-byte terminator: 22 means 20 bytes, i.e.
		// 10 characters. Values above 64 fall back to decoding the whole field.
		int v = e.ReadUInt16();
		if (v > 0)
		{
			if (v > i.Length)
			{
				name = Encoding.Unicode.GetString(i, 0, i.Length);
			}
			else
			{
				name = Encoding.Unicode.GetString(i, 0, v - 2);
			}
		}
		else
		{
			name = null;
		}
		kind = (EntryKind)e.ReadByte();
		// Empty records skip the rest; seeking to start + 128 keeps the reader aligned on the next
		// record.
		if (kind == EntryKind.Empty)
		{
			e.BaseStream.Position = f + 128L;
			leftSibling = 4294967295U;
			rightSibling = 4294967295U;
			thirdOffset = 4294967295U;
			return;
		}
		flag = (EntryFlag)e.ReadByte();
		leftSibling = e.ReadUInt32();
		rightSibling = e.ReadUInt32();
		thirdOffset = e.ReadUInt32();
		classId = new Guid(e.ReadBytes(16));
		stateBits = e.ReadUInt32();
		createdTicks = e.ReadInt64();
		modifiedTicks = e.ReadInt64();
		startSector = e.ReadUInt32();
		// Size is read as 32 bits, and the following 4 bytes are consumed but ignored.
		size = e.ReadUInt32();
		e.ReadInt32();
	}

	internal void WriteTo(BinaryWriter e)
	{
		byte[] f = new byte[64];
		int i;
		if (DataConversionHelper.HasContent(name))
		{
			byte[] v = Encoding.Unicode.GetBytes(name);
			// 62 bytes is the most that fits while leaving room for the terminator in the 64-byte
			// field, so names over 31 UTF-16 code units throw.
			if (v.Length > 62)
			{
				throw new System.InvalidOperationException(string.Format(StringTable.GetString2(-231307985), name));
			}
			Array.Copy(v, 0, f, 0, v.Length);
			// The terminator bytes come from the zeroed buffer, which is also what pads the rest
			// of the field.
			i = v.Length + 2;
		}
		else
		{
			i = 0;
		}
		e.Write(f);
		e.Write((ushort)i);
		e.Write((byte)kind);
		e.Write((byte)flag);
		e.Write(leftSibling);
		e.Write(rightSibling);
		e.Write(thirdOffset);
		e.Write(classId.ToByteArray());
		e.Write(stateBits);
		e.Write(createdTicks);
		e.Write(modifiedTicks);
		e.Write(startSector);
		// Only the low 32 bits of size are written, followed by a zero int that fills the 8-byte
		// slot the reader expects.
		e.Write((uint)size);
		e.Write(0);
	}
}
