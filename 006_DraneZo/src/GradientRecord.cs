/// <summary>
/// Holds a list of short Unicode strings and reads or writes them in a fixed binary layout: the
/// 65535 marker, a 16-bit count, a reserved zero word, then each string as a 16-bit character count
/// followed by its UTF-16 bytes. Deserialize rejects a wrong marker, a count above 16380, a nonzero
/// reserved word or any string over 40 characters, and Serialize enforces the same 40-character
/// limit.
/// </summary>
internal sealed class GradientRecord : RecordBase {
	private short count;
	private ushort marker = 65535;
	private System.Collections.Generic.List<string> strings = new System.Collections.Generic.List<string>();

	public GradientRecord() { }

	/// <summary>
	/// Returns the live list rather than a copy of it, so strings a caller adds here are written by
	/// the next Serialize.
	/// </summary>
	public System.Collections.Generic.List<string> GetStrings() {
		return strings;
	}

	protected override void Deserialize(System.IO.BinaryReader a) {
		marker = a.ReadUInt16();
		if (marker != 65535)
			throw new System.Exception(StringTable5.Lookup(-843755834));

		count = a.ReadInt16();
		if (count > 16380)
			throw new System.Exception(StringTable5.Lookup(-843755816));

		short b = a.ReadInt16();
		if (b != 0)
			throw new System.Exception(StringTable5.Lookup(-843755900));

		for (int i = 0; i < count; i++) {
			short c = a.ReadInt16();
			if (c > 40)
				throw new System.Exception(StringTable5.Lookup(-843755877));

			// The length counts UTF-16 code units, so c characters take c * 2 bytes; for example,
			// a length of 3 reads 6 bytes.
			strings.Add(System.Text.Encoding.Unicode.GetString(a.ReadBytes(c * 2)));
		}
	}

	protected override void Serialize(System.IO.BinaryWriter a) {
		a.Write(marker);
		a.Write((short)strings.Count);
		a.Write((short)0);

		foreach (string l in strings) {
			byte[] b = System.Text.Encoding.Unicode.GetBytes(l);
			if (b.Length / 2 > 40)
				throw new System.Exception(StringTable5.Lookup(-843755877));

			short c = (short)(b.Length / 2);

			a.Write(c);
			a.Write(b);
		}
	}
}
