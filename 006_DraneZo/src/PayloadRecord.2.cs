/*
 * Reads and writes a record payload made of a flag word, a primary header block and an optional
 * count block. Bit 0 of the flag word marks a record with no count block; when that bit is clear,
 * reading picks CountRecord if it can read the stream and FallbackCountRecord otherwise.
 */
using System.IO;

internal sealed class PayloadRecord : RecordBase
{
	private bool isExtended;

	private RecordHeader primaryBlock;

	private SerializedCountBase secondaryBlock;

	internal bool GetIsExtended()
	{
		return isExtended;
	}

	internal void SetIsExtended(bool value)
	{
		isExtended = value;
	}

	internal RecordHeader GetPrimaryBlock()
	{
		return primaryBlock;
	}

	internal void SetPrimaryBlock(RecordHeader value)
	{
		primaryBlock = value;
	}

	internal SerializedCountBase GetSecondaryBlock()
	{
		return secondaryBlock;
	}

	internal void SetSecondaryBlock(SerializedCountBase value)
	{
		secondaryBlock = value;
	}

	protected override void ReadPayload(BinaryReader reader)
	{
		int flags = BinaryHelper.ReadInt(reader);
		SetPrimaryBlock(new RecordHeader());
		GetPrimaryBlock().Load(reader);
		// With bit 0 set, such as flags = 3, reading stops after the primary block and isExtended
		// keeps its current value.
		if ((flags & 1) == 1)
		{
			return;
		}
		SetIsExtended(true);
		SetSecondaryBlock(new CountRecord());
		// The probe decides which count format follows; the fallback is used whenever CountRecord
		// reports it cannot read.
		if (!((CountRecord)GetSecondaryBlock()).CanRead(reader))
		{
			SetSecondaryBlock(new FallbackCountRecord());
		}
		GetSecondaryBlock().Load(reader);
	}

	protected override void WritePayload(BinaryWriter writer)
	{
		int flags = 0;
		// Non-extended records write flags = 1 and extended records write 0, so ReadPayload takes
		// the matching branch.
		if (!GetIsExtended())
		{
			flags = 1;
		}
		BinaryHelper.WriteInt(writer, flags);
		GetPrimaryBlock().Save(writer);
		if (GetIsExtended())
		{
			GetSecondaryBlock().Save(writer);
		}
	}

	public bool IsSameKind(PayloadRecord other)
	{
		// Requires both records to have a primary block; only the kind flags are compared.
		return GetPrimaryBlock().GetKindFlag() == other.GetPrimaryBlock().GetKindFlag();
	}
}
