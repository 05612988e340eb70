/*
 * Holds one record's ordinal, group index, byte payload, level and two flags. It reads and writes
 * them as a single 32-bit integer in a binary stream, and ToRecord copies the same fields into a
 * new edu.
 */
using System.IO;

internal sealed class PackedFlagsRecord : RecordBase
{
	private short ordinal;
	private short groupIndex;
	private byte level;
	private bool isEnabled;
	private bool isLocked;
	private hhl payload = new hhl();
	internal PackedFlagsRecord()
	{
	}

	internal PackedFlagsRecord(short ordinal, short groupIndex, short payloadValue, byte level, bool isEnabled, bool isLocked)
	{
		this.ordinal = ordinal;
		this.groupIndex = groupIndex;
		// payloadValue is cut to its low byte before it is stored.
		payload.cdgs((byte)payloadValue);
		this.level = level;
		this.isEnabled = isEnabled;
		this.isLocked = isLocked;
	}

	internal PackedFlagsRecord(int packed)
	{
		Unpack(packed);
	}

	internal short GetOrdinal()
	{
		return ordinal;
	}

	internal void SetOrdinal(short value)
	{
		ordinal = value;
	}

	internal short GetGroupIndex()
	{
		return groupIndex;
	}

	internal void SetGroupIndex(short value)
	{
		groupIndex = value;
	}

	internal hhl GetPayload()
	{
		return payload;
	}

	internal void SetPayload(hhl value)
	{
		payload = value;
	}

	internal byte GetLevel()
	{
		return level;
	}

	internal void SetLevel(byte value)
	{
		level = value;
	}

	internal bool GetIsEnabled()
	{
		return isEnabled;
	}

	internal void SetIsEnabled(bool value)
	{
		isEnabled = value;
	}

	internal bool GetIsLocked()
	{
		return isLocked;
	}

	internal void SetIsLocked(bool value)
	{
		isLocked = value;
	}

	/// <summary>
	/// Bit layout is ordinal in bits 0-7, group index in 8-15, payload in 16-23, level in 24-28,
	/// enabled in bit 29 and locked in bit 30, with bit 31 ignored. For example, 0x25030201 gives
	/// ordinal 1, group 2, payload 3, level 5 (0x25 &amp; 0x1F), enabled true and locked false.
	/// </summary>
	private void Unpack(int packed)
	{
		SetOrdinal((short)(packed & 0xFF));
		SetGroupIndex((short)((packed >> 8) & 0xFF));
		GetPayload().cdgs((byte)(packed >> 16));
		SetLevel((byte)((packed >> 24) & 0x1F));
		SetIsEnabled(((packed >> 29) & 1) == 1);
		SetIsLocked(((packed >> 30) & 1) == 1);
	}

	internal edu ToRecord()
	{
		edu record = new edu();
		record.bmvx(GetOrdinal());
		record.bmvz((edu.edv)GetGroupIndex());
		record.bmwb(GetLevel());
		record.bmwd(GetIsEnabled());
		record.bmwf(GetIsLocked());
		record.bmvv(GetPayload().cdgt());
		return record;
	}

	protected override void ReadFrom(BinaryReader reader)
	{
		Unpack(reader.ReadInt32());
	}

	/// <summary>
	/// The fields are OR'd together without masking, so a round trip through Unpack keeps only
	/// values that fit their widths: ordinal and group 0-255, level 0-31. 536870912 and 1073741824
	/// are bits 29 and 30.
	/// </summary>
	protected override void WriteTo(BinaryWriter writer)
	{
		int value = GetOrdinal() | (GetGroupIndex() << 8) | (GetPayload().cdgr() << 16) | (GetLevel() << 24) | (GetIsEnabled() ? 536870912 : 0) | (GetIsLocked() ? 1073741824 : 0);
		writer.Write(value);
	}
}
