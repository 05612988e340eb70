/*
 * Holds eight option fields of a binary record and packs them into one 16-bit word. The getters
 * and setters are plain field access. ReadContent and WriteContent alone know the bit positions,
 * so they must stay mirror images of each other.
 */
using System.IO;

internal sealed partial class PackedOptions : BinaryRecord10
{
	private byte mode;

	private RecordKind kind;

	private RecordLevel level;

	private RecordPhase phase;

	private RecordCategory category;

	private bool isHidden;

	private bool isLocked;

	private bool isReadOnly;

	internal PackedOptions(byte mode, RecordKind kind, RecordLevel level, RecordPhase phase, RecordCategory category, bool isHidden, bool isLocked, bool isReadOnly)
	{
		this.mode = mode;
		this.kind = kind;
		this.level = level;
		this.phase = phase;
		this.category = category;
		this.isHidden = isHidden;
		this.isLocked = isLocked;
		this.isReadOnly = isReadOnly;
	}

	internal byte GetMode()
	{
		return mode;
	}

	internal void SetMode(byte mode)
	{
		this.mode = mode;
	}

	internal RecordKind GetKind()
	{
		return kind;
	}

	internal void SetKind(RecordKind kind)
	{
		this.kind = kind;
	}

	internal RecordLevel GetLevel()
	{
		return level;
	}

	internal void SetLevel(RecordLevel level)
	{
		this.level = level;
	}

	internal RecordPhase GetPhase()
	{
		return phase;
	}

	internal void SetPhase(RecordPhase phase)
	{
		this.phase = phase;
	}

	internal RecordCategory GetCategory()
	{
		return category;
	}

	internal void SetCategory(RecordCategory category)
	{
		this.category = category;
	}

	internal bool GetIsHidden()
	{
		return isHidden;
	}

	internal void SetIsHidden(bool isHidden)
	{
		this.isHidden = isHidden;
	}

	internal bool GetIsLocked()
	{
		return isLocked;
	}

	internal void SetIsLocked(bool isLocked)
	{
		this.isLocked = isLocked;
	}

	internal bool GetIsReadOnly()
	{
		return isReadOnly;
	}

	internal void SetIsReadOnly(bool isReadOnly)
	{
		this.isReadOnly = isReadOnly;
	}

	protected override void ReadContent(BinaryReader reader)
	{
		// Reading from the low bit up, mode is bits 0-1, kind 2-4, level 5-6, phase 7-8 and
		// category 9-11, followed by the hidden, locked and read-only flags at bits 12-14. Bit 15
		// is ignored. For example, 0x1205 unpacks to mode 1, kind 1, level 0, phase 0, category 1
		// and hidden true.
		int num = BinaryHelper.ReadUInt16(reader);
		SetMode((byte)(num & 3));
		SetKind((RecordKind)((num >> 2) & 7));
		SetLevel((RecordLevel)((num >> 5) & 3));
		SetPhase((RecordPhase)((num >> 7) & 3));
		SetCategory((RecordCategory)((num >> 9) & 7));
		SetIsHidden(((num >>12) & 1) == 1);
		SetIsLocked(((num >>13) & 1) == 1);
		SetIsReadOnly(((num >>14) & 1) == 1);
	}

	protected override void WriteContent(BinaryWriter writer)
	{
		// Shifts each field to the offset that ReadContent uses, and 4096, 8192 and 16384 are bits
		// 12-14. Values are not masked, so each one must fit its field width to read back the
		// same.
		int val = GetMode() | (int)GetKind() << 2 | (int)GetLevel() << 5 | (int)GetPhase() << 7 | (int)GetCategory() << 9 | (GetIsHidden() ? 4096 : 0) | (GetIsLocked() ? 8192 : 0) | (GetIsReadOnly() ? 16384 : 0);
		BinaryHelper.WriteInt16(writer, val);
	}
}
