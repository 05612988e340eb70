/*
 * Base type for the entries of a table data list. Create picks the subclass for a list type. Read
 * parses one length-prefixed protobuf message into the shared fields, and AfterRead then lets the
 * subclass register the result with the table model. Fields 5, 6, 9, 10 and 11 go to virtual
 * hooks, which skip the field unless a subclass overrides them.
 */
using Aspose.Cells.CellsSs;
using Aspose.Cells.Numbers13;
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13;

internal class TSTTableDataEntry
{
	internal TSPReference r;

	internal int key1;

	internal string str;

	internal uint refcount;

	/// <summary>
	/// List types 1, 2, 3, 4, 8, 10 and 11 have a subclass; any other value, such as 5 or 9,
	/// returns null.
	/// </summary>
	internal static TSTTableDataEntry Create(int listType)
	{
		switch (listType)
		{
		case 1:
			return new TSTStringTableDataEntry();
		case 2:
			return new TSKFormatStructArchiveEntry();
		case 3:
			return new TSCEFormulaArchiveEntry();
		case 4:
			return new TSTStyleTableDataEntry();
		case 8:
			return new RichTextPayloadEntry();
		case 10:
			return new TSTCommentStorageTableDataEntry();
		case 11:
			return new TSTImportWarningSetArchiveEntry();
		default:
			return null;
		}
	}

	internal void Read(ImpProtobuf impProtobuf, Numbers13Data numbersData, TSTTableModelArchive tableModelArchive)
	{
		int num = impProtobuf.ReadLength();
		while (true)
		{
			ProtobufTag protobufTag = impProtobuf.ReadTag();
			switch (protobufTag.FieldIndex)
			{
			// A tag with field index 0 ends the loop, and only here does AfterRead run, so every
			// field of the message is set before any subclass registers it.
			case 0:
				AfterRead(numbersData, tableModelArchive);
				return;
			case 1:
				key1 = impProtobuf.ReadInt32();
				break;
			case 2:
				refcount = impProtobuf.ReadUInt32();
				break;
			case 3:
				str = impProtobuf.ReadString();
				break;
			// Field 4 is read into r for every entry type; the style entry relies on it in
			// AfterRead.
			case 4:
				ReadReference(impProtobuf, protobufTag);
				break;
			case 5:
				ReadFormula(impProtobuf, protobufTag, numbersData, tableModelArchive);
				break;
			case 6:
				ReadFormat(impProtobuf, protobufTag, numbersData);
				break;
			case 9:
				ReadRichTextPayload(impProtobuf, protobufTag);
				break;
			case 10:
				ReadCommentStorage(impProtobuf, protobufTag);
				break;
			case 11:
				ReadImportWarningSet(impProtobuf, protobufTag);
				break;
			// Unknown fields are skipped by wire type so that the next tag lines up.
			default:
				impProtobuf.SkipField(protobufTag.WireType);
				break;
			}
		}
	}

	private void ReadReference(ImpProtobuf impProtobuf, ProtobufTag tag)
	{
		r = TSPReference.Read(impProtobuf);
	}
	/// <summary>
	/// The default hooks consume their field without keeping it; a subclass overrides only the hook
	/// for its own list type.
	/// </summary>
	internal virtual void ReadFormula(ImpProtobuf impProtobuf, ProtobufTag tag, Numbers13Data numbersData,TSTTableModelArchive TSTTableModelArchive)
	{
		impProtobuf.SkipField(tag.WireType);
	}

	internal virtual void ReadCommentStorage(ImpProtobuf impProtobuf, ProtobufTag tag)
	{
		impProtobuf.SkipField(tag.WireType);
	}

	internal virtual void ReadFormat(ImpProtobuf impProtobuf, ProtobufTag tag, Numbers13Data numbersData)
	{
		impProtobuf.SkipField(tag.WireType);
	}

	internal virtual void ReadCustomFormatArchive(ImpProtobuf impProtobuf, ProtobufTag tag)
	{
		impProtobuf.SkipField(tag.WireType);
	}

	internal virtual void ReadRichTextPayload(ImpProtobuf impProtobuf, ProtobufTag tag)
	{
		impProtobuf.SkipField(tag.WireType);
	}

    internal virtual void ReadRegion(ImpProtobuf impProtobuf, ProtobufTag tag)
	{
		impProtobuf.SkipField(tag.WireType);
	}

	internal virtual void ReadImportWarningSet(ImpProtobuf impProtobuf, ProtobufTag tag)
	{
		impProtobuf.SkipField(tag.WireType);
	}

	/// <summary>
	/// Called once, after the message ends; the base version does nothing.
	/// </summary>
	internal virtual void AfterRead(Numbers13Data numbersData, TSTTableModelArchive tableModelArchive)
	{
	}
}
