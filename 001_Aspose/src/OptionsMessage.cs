/// <summary>
/// Fills numbered settings from a length-prefixed tagged stream, one field per tag number.
/// MergeFrom reads tags until kind 0, stores each known tag's int, float or bool, recurses into a
/// nested message under tag 128, and skips unknown tags through the reader. Fields are never reset
/// first, so a merge only overwrites settings present in the input, and a repeated tag keeps its
/// last value.
/// </summary>
internal sealed class OptionsMessage
{
	internal int Setting18;

	internal int Setting19;

	internal int Setting20;

	internal int Setting21;

	internal int Setting22;

	internal int Setting23;

	internal float Setting24;

	internal int Setting25;

	internal int Setting26;

	internal int Setting27;

	internal int Setting28;

	internal int Setting29;

	internal bool Setting60;

	internal bool Setting61;

	internal bool Setting62;

	internal bool Setting63;

	internal bool Setting64;

	internal bool Setting65;

	internal bool Setting66;

	internal bool Setting67;

	internal bool Setting68;

	internal bool Setting69;

	internal float Setting70;

	internal float Setting71;

	internal float Setting72;

	internal float Setting73;

	internal float Setting74;

	internal float Setting81;

	internal int Setting82;

	internal float Setting83;

	internal int Setting84;

	internal int Setting87;

	internal int Setting88;

	internal int Setting89;

	internal int Setting90;

	internal int Setting91;

	internal int Setting92;

	internal int Setting93;

	internal int Setting94;

	internal int Setting95;

	internal int Setting96;

	internal int Setting97;

	private OptionsMessage nested;

	public OptionsMessage()
	{
	}

	internal void MergeFrom(RecordReader4 reader)
	{
		// The length prefix is read before any tag. A nested message on tag 128 repeats this call
		// through its own MergeFrom, so it needs its own prefix too.
		reader.ReadLengthAndPush();
		for (;;)
		{
			ParseToken token = reader.ReadTag();
			switch (token.Kind)
			{
			// Kind 0 is the only exit from the loop; without it in the input, the method keeps
			// reading.
			case 0:
				return;
			case 18:
				this.Setting18 = reader.ReadInt32();
				continue;
			case 19:
				this.Setting19 = reader.ReadInt32();
				continue;
			case 20:
				this.Setting20 = reader.ReadInt32();
				continue;
			case 21:
				this.Setting21 = reader.ReadInt32();
				continue;
			case 22:
				this.Setting22 = reader.ReadInt32();
				continue;
			case 23:
				this.Setting23 = reader.ReadInt32();
				continue;
			// Tag 24 is the only float among 18 to 29. Tags 70 to 74, 81 and 83 are also floats,
			// and 60 to 69 are bools.
			case 24:
				this.Setting24 = reader.ReadFloat();
				continue;
			case 25:
				this.Setting25 = reader.ReadInt32();
				continue;
			case 26:
				this.Setting26 = reader.ReadInt32();
				continue;
			case 27:
				this.Setting27 = reader.ReadInt32();
				continue;
			case 28:
				this.Setting28 = reader.ReadInt32();
				continue;
			case 29:
				this.Setting29 = reader.ReadInt32();
				continue;
			case 60:
				this.Setting60 = reader.ReadBool();
				continue;
			case 61:
				this.Setting61 = reader.ReadBool();
				continue;
			case 62:
				this.Setting62 = reader.ReadBool();
				continue;
			case 63:
				this.Setting63 = reader.ReadBool();
				continue;
			case 64:
				this.Setting64 = reader.ReadBool();
				continue;
			case 65:
				this.Setting65 = reader.ReadBool();
				continue;
			case 66:
				this.Setting66 = reader.ReadBool();
				continue;
			case 67:
				this.Setting67 = reader.ReadBool();
				continue;
			case 68:
				this.Setting68 = reader.ReadBool();
				continue;
			case 69:
				this.Setting69 = reader.ReadBool();
				continue;
			case 70:
				this.Setting70 = reader.ReadFloat();
				continue;
			case 71:
				this.Setting71 = reader.ReadFloat();
				continue;
			case 72:
				this.Setting72 = reader.ReadFloat();
				continue;
			case 73:
				this.Setting73 = reader.ReadFloat();
				continue;
			case 74:
				this.Setting74 = reader.ReadFloat();
				continue;
			case 81:
				this.Setting81 = reader.ReadFloat();
				continue;
			case 82:
				this.Setting82 = reader.ReadInt32();
				continue;
			case 83:
				this.Setting83 = reader.ReadFloat();
				continue;
			case 84:
				this.Setting84 = reader.ReadInt32();
				continue;
			case 87:
				this.Setting87 = reader.ReadInt32();
				continue;
			case 88:
				this.Setting88 = reader.ReadInt32();
				continue;
			case 89:
				this.Setting89 = reader.ReadInt32();
				continue;
			case 90:
				this.Setting90 = reader.ReadInt32();
				continue;
			case 91:
				this.Setting91 = reader.ReadInt32();
				continue;
			case 92:
				this.Setting92 = reader.ReadInt32();
				continue;
			case 93:
				this.Setting93 = reader.ReadInt32();
				continue;
			case 94:
				this.Setting94 = reader.ReadInt32();
				continue;
			case 95:
				this.Setting95 = reader.ReadInt32();
				continue;
			case 96:
				this.Setting96 = reader.ReadInt32();
				continue;
			case 97:
				this.Setting97 = reader.ReadInt32();
				continue;
			case 128:
				// Each tag 128 replaces any earlier nested message rather than merging into it,
				// and reads from the same reader.
				this.nested = new OptionsMessage();
				this.nested.MergeFrom(reader);
				continue;
			default:
				// Unknown tags, including gaps such as 30 to 59, are passed with their payload to
				// SkipField and do not stop the loop.
				reader.SkipField(token.Payload);
				continue;
			}
		}
	}
}
