/// <summary>
/// Parses a header from a byte array: a size field, a four-character ASCII signature that must
/// equal a fixed string, then version, width, height and flag fields, and an extra field when
/// enough bytes remain. An array shorter than 24 bytes leaves every field zero and raises no error.
/// </summary>
internal sealed class ResetTableHeader
	{
		// Fields
		internal uint HeaderSize;
		internal uint Version;
		internal uint WidthValue;
		internal uint HeightValue;
		internal uint Flags;
		internal uint Extra;

		// Constructors
		public ResetTableHeader(byte[] data)
		{
			if (data.Length < 24)
			{
				return;
			}
			int offset = 0;
			int remaining = data.Length;
			ByteReader2.apro(data, ref offset, ref remaining, ref this.HeaderSize);
			if (System.Text.Encoding.ASCII.GetString(data, offset, 4) != StringTable.xjd(-301358011))
			{
				throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.FileFormat, StringTable.xjd(-301357646));
			}
			offset += 4;
			ByteReader2.apro(data, ref offset, ref remaining, ref this.Version);
			ByteReader2.apro(data, ref offset, ref remaining, ref this.WidthValue);
			ByteReader2.apro(data, ref offset, ref remaining, ref this.HeightValue);
			ByteReader2.apro(data, ref offset, ref remaining, ref this.Flags);
			// Extra is read through copies of offset and remaining, so the read position does not
			// move.
			if (remaining >= 28)
			{
				int value = offset;
				int value2 = remaining;
				ByteReader2.apro(data, ref value, ref value2, ref this.Extra);
			}
			else
			{
				this.Extra = 0u;
			}
			// Version 2 sizes are scaled by 32768, so a width of 3 becomes 98304.
			if (this.Version == 2u)
			{
				this.WidthValue *= 32768u;
				this.HeightValue *= 32768u;
			}
		}
	}
