/*
 * Models one directory entry of a compound document and converts it to and from the fixed 128-byte
 * record that the BinaryReader constructor reads and Write produces. Entries form a tree through
 * the left, right and child ids, where uint.MaxValue means no link. Write emits the fields in the
 * same order the reader consumes them, so a change to the layout must be made in both places.
 */
using static adg;
using System;
using System.IO;
using System.Text;
using Aspose.Cells;
using System.Data;
using System.Web;
using System.Security.Cryptography;
using Aspose.Cells.Drawing;
using Aspose.Cells.Charts;
using System.Security;
/// <summary>
/// 复合文档目录项.
/// </summary>
internal sealed class DirectoryEntry
{
	/// <summary>
	/// 名称
	/// </summary>
	internal string Name;
	/// <summary>
	/// 类型
	/// </summary>
	internal EntryType Type;
	/// <summary>
	/// 颜色
	/// </summary>
	internal NodeColor Color;
	/// <summary>
	/// 左兄弟
	/// </summary>
	internal uint LeftSiblingId;
	/// <summary>
	/// 右兄弟
	/// </summary>
	internal uint RightSiblingId;
	/// <summary>
	/// 子节点
	/// </summary>
	internal uint ChildId;
	/// <summary>
	/// guid
	/// </summary>
	internal Guid ClassId;
	/// <summary>
	/// 状态位
	/// </summary>
	internal uint StateBits;
	/// <summary>
	/// 创建时间
	/// </summary>
	internal long CreationTime;
	/// <summary>
	/// 修改时间
	/// </summary>
	internal long ModifiedTime;
	/// <summary>
	/// 起始扇区
	/// </summary>
	internal uint StartSector;
	/// <summary>
	/// 大小
	/// </summary>
	internal long Size;
	internal bool Flag;
	/// <summary>
	/// 创建目录项
	/// </summary>
	internal DirectoryEntry()
	{
		// Starts as an unused entry with no siblings and no child; the other constructors chain
		// here and then set only what they need.
		Type = EntryType.Empty;
		Color = NodeColor.Black;
		LeftSiblingId = uint.MaxValue;
		RightSiblingId = uint.MaxValue;
		ChildId = uint.MaxValue;
		ClassId = Guid.Empty;
	}
	/// <summary>
	/// 创建目录项
	/// </summary>
	/// <param name="name">名称</param>
	/// <param name="isRoot">是否为根目录</param>
	/// <param name="guid">guid</param>
	internal DirectoryEntry(string name, bool isRoot, Guid guid) : this()
	{
		Name = name;
		Type = isRoot ? EntryType.Root : EntryType.Storage;
		ClassId = guid;
		// Casting -1 gives uint.MaxValue for the root entry, while a storage entry starts at
		// sector 0.
		StartSector = (uint)(isRoot ? -1 : 0);
	}
	/// <summary>
	/// 创建目录项
	/// </summary>
	/// <param name="name">名称</param>
	/// <param name="type">类型</param>
	/// <param name="size">大小</param>
	internal DirectoryEntry(string name, EntryType type, long size) : this()
	{
		Name = name;
		Type = type;
		Size = size;
		// uint.MaxValue here marks that no start sector is set yet.
		StartSector = uint.MaxValue;
	}
	/// <summary>
	/// 从流中读取目录项.
	/// </summary>
	/// <param name="reader"></param>
	internal DirectoryEntry(BinaryReader reader)
	{
		int start = (int)reader.BaseStream.Position;
		if (start == 0)
		{
			// Position 0 is rejected, so an entry is never read from the very start of the stream.
			throw new CellsException(ExceptionType.IO, "id=2141");
		}
		byte[] nameBuffer = reader.ReadBytes(64);
		if (nameBuffer.Length < 64)
		{
			return;
		}
		// The stored length counts bytes including a two-byte terminator, so "Root Entry" (20
		// bytes) is stored as 22 and decoded from the first 20 bytes; a length over 64 decodes the
		// whole buffer, and a length of 1 leaves Name null.
		int nameLength = reader.ReadUInt16();
		if (nameLength > 0)
		{
			if (nameLength > nameBuffer.Length)
			{
				Name = Encoding.Unicode.GetString(nameBuffer, 0, nameBuffer.Length);
			}
			else if (nameLength >= 2)
			{
				Name = Encoding.Unicode.GetString(nameBuffer, 0, nameLength - 2);
			}
		}
		else
		{
			Name = null;
		}
		int type = reader.ReadByte();
		// A type byte of 255 is treated as an empty entry.
		if (type > 254)
		{
			Type = EntryType.Empty;
		}
		else
		{
			Type = (EntryType)type;
		}
		if (Type == EntryType.Empty)
		{
			// Empty entries skip the rest of the record by jumping to start + 128, the start of
			// the next record.
			reader.BaseStream.Position = start + 128;
			return;
		}
		Color = (NodeColor)reader.ReadByte();
		// If the three 4-byte ids do not fit in the rest of the stream, the entry is downgraded to
		// Empty and skipped.
		if (reader.BaseStream.Position + 12 > reader.BaseStream.Length)
		{
			Type = EntryType.Empty;
			reader.BaseStream.Position = start + 128;
			return;
		}
		LeftSiblingId = reader.ReadUInt32();
		RightSiblingId = reader.ReadUInt32();
		ChildId = reader.ReadUInt32();
		// The 48 bytes checked here are the GUID (16) plus the state bits, both times, start
		// sector, size and the trailing 4 bytes; when they are missing, the links are kept and the
		// other fields stay at their defaults.
		if (reader.BaseStream.Position + 16 + 32 > reader.BaseStream.Length)
		{
			reader.BaseStream.Position = start + 128;
			return;
		}
		byte[] guidBytes = reader.ReadBytes(16);
		if (guidBytes.Length < 16)
		{
			return;
		}
		ClassId = new Guid(guidBytes);
		StateBits = reader.ReadUInt32();
		CreationTime = reader.ReadInt64();
		ModifiedTime = reader.ReadInt64();
		StartSector = reader.ReadUInt32();
		Size = reader.ReadUInt32();
		// Reads the last four bytes to finish the 128-byte record; their value is not used.
		reader.ReadInt32();
	}
	/// <summary>
	/// 将其写到文件流里面.
	/// </summary>
	/// <param name="writer"></param>
	internal void Write(BinaryWriter writer)
	{
		byte[] nameBuffer = new byte[64];
		if (CommonHelper.HasText(Name))
		{
			byte[] nameBytes = Encoding.Unicode.GetBytes(Name);
			// A name over 62 bytes (31 chars) is cut to its first 30 characters when it has fewer
			// than 64 chars, so a 40-char name is stored as 60 bytes; a name of 64 chars or more
			// still exceeds 62 bytes and throws.
			if (nameBytes.Length > 62)
			{
				if (Name.Length < 64)
				{
					nameBytes = Encoding.Unicode.GetBytes(Name.Substring(0, 30));
				}
				if (nameBytes.Length > 62)
				{
					throw new InvalidOperationException("创建NAME=" + Name + "时超过了规定的长度");
				}
			}
			Array.Copy(nameBytes, 0, nameBuffer, 0, nameBytes.Length);
			writer.Write(nameBuffer);
			// The written length adds 2 for the terminator, which matches the 2 the reader
			// subtracts.
			writer.Write((ushort)(nameBytes.Length + 2));
		}
		else
		{
			writer.Write(nameBuffer);
			writer.Write((ushort)0);
		}
		writer.Write((byte)Type);
		writer.Write((byte)Color);
		writer.Write(LeftSiblingId);
		writer.Write(RightSiblingId);
		writer.Write(ChildId);
		writer.Write(ClassId.ToByteArray());
		writer.Write(StateBits);
		writer.Write(CreationTime);
		writer.Write(ModifiedTime);
		writer.Write(StartSector);
		// Only the low 32 bits of Size are written, and the final 0 pads the record to 128 bytes.
		writer.Write((uint)Size);
		writer.Write(0);
	}
}
