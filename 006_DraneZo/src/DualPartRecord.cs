/*
 * Reads and writes a record made of a 16-bit flag word, a header that is always present and an
 * optional body. Bit 0 of the flag word being set means there is no body.
 */
using System.IO;

internal sealed class DualPartRecord : BinaryRecord10
{
	private bool hasPayload;

	private PackedRecord2 header;

	private PackedBase body;

	internal bool HasPayload()
	{
		return hasPayload;
	}

	internal void SetHasPayload(bool value)
	{
		hasPayload = value;
	}

	internal PackedRecord2 GetHeader()
	{
		return header;
	}

	internal void SetHeader(PackedRecord2 value)
	{
		header = value;
	}

	internal PackedBase GetBody()
	{
		return body;
	}

	internal void SetBody(PackedBase value)
	{
		body = value;
	}

	protected override void ReadContent(BinaryReader reader)
	{
		int flags = BinaryHelper.ReadUInt16(reader);
		SetHeader(new PackedRecord2());
		GetHeader().ReadFrom(reader);
		// Only bit 0 is tested. Other flag bits are read but not kept, so a later write emits just
		// 0 or 1.
		if ((flags & 1) != 1)
		{
			SetHasPayload(value: true);
			SetBody(new PackedField());
			// The body type is chosen by peeking: PackedField when PeekIsSingle reports true,
			// otherwise PackedShortValue.
			if (!((PackedField)GetBody()).PeekIsSingle(reader))
			{
				SetBody(new PackedShortValue());
			}
			GetBody().ReadFrom(reader);
		}
	}

	protected override void WriteContent(BinaryWriter writer)
	{
		int val = 0;
		if (!HasPayload())
		{
			val = 1;
		}
		BinaryHelper.WriteInt16(writer, val);
		GetHeader().WriteTo(writer);
		if (HasPayload())
		{
			GetBody().WriteTo(writer);
		}
	}

	public bool IsSameKind(DualPartRecord other)
	{
		return GetHeader().GetIsFlagged() == other.GetHeader().GetIsFlagged();
	}
}
