internal partial class SheetRecordLoader2 : BaseRecordReader {
	private void ReadDxfRecord( BinaryStreamReader reader)
	{
		// The record is parsed only when the load filter includes pivot tables, tables or
		// conditional formatting. With none of these three flags set, SkipRecord moves the reader
		// past the record and no Dxfs entry is added.
		if ((LoadFilter & ( Aspose.Cells.LoadDataFilterOptions.PivotTable |  Aspose.Cells.LoadDataFilterOptions.Table |  Aspose.Cells.LoadDataFilterOptions.ConditionalFormatting)) == 0)
		{
			SkipRecord( reader) ;
			return;
		}
		this.ReadRecordData( reader, 0) ;
		StyleBuilder builder = new StyleBuilder( Worksheets) ;
		// The property count is read from bytes 16 and 17, so a record of 18 bytes or fewer has no
		// property entries. An empty style is still added, which keeps one Dxfs entry per parsed
		// record.
		if (RecordLength <= 18)
		{
			Worksheets.Dxfs.ceyb( builder.avwt) ;
			return;
		}
		int offset;
		int numberFormatId;
		int index;
		bool hasDiagonalUp = false;
		bool hasDiagonalDown = false;
		// Mask 2 of byte 12 is copied to avws. When it is set, Borders.cbig is also turned on.
		builder.avws = (RecordData[ 12] &  2) != 0;
		if (builder.avws)
		{
			builder.avwt.Borders.cbig = true;
		}
		offset = 16;
		Aspose.Cells.Border diagonalBorder;
		int diagonalOffset;
		bool hasCustomFormat;
		int propertyCount = System.BitConverter.ToInt16( RecordData, offset) ;
		offset += 2;
		diagonalBorder = null;
		int propertyType;
		int propertySize;
		int formatOffset;
		bool isThemeColor = false;
		diagonalOffset =  -1;
		hasCustomFormat = false;
		// Each entry starts with a 2-byte type and a 2-byte size, and its value begins at offset +
		// 4. Every `continue` and the `break` of case 27 still run the loop step, so offset always
		// advances by the entry's size. Unknown types fall to default and are skipped the same
		// way.
		for (index = 0; index < propertyCount; offset += propertySize , index ++)
		{
			propertyType = System.BitConverter.ToInt16( RecordData, offset) ;
			propertySize = System.BitConverter.ToInt16( RecordData, offset + 2) ;
			switch (propertyType)
			{
			case 0:
				builder.avwt.Pattern = FormatCodeConverter.BackgroundFromCode( RecordData[ offset + 4]) ;
				continue;
			case 1:
				builder.avwt.chxw = this.ReadColorWithFlag( RecordData, offset + 4, out isThemeColor) ;
				builder.avwt.chyq( Aspose.Cells.StyleModifyFlag.ForegroundColor) ;
				continue;
			case 2:
				builder.avwt.chxv = this.ReadColorWithFlag( RecordData, offset + 4, out isThemeColor) ;
				builder.avwt.chyq( Aspose.Cells.StyleModifyFlag.BackgroundColor) ;
				continue;
			case 5:
				builder.avwu().cetl( this.ReadColorWithFlag( RecordData, offset + 4, out isThemeColor)) ;
				builder.avwt.chyq( Aspose.Cells.StyleModifyFlag.FontColor) ;
				continue;
			case 6:
				this.ReadBorderColor( builder.avwt.Borders[ Aspose.Cells.BorderType.TopBorder], RecordData, offset + 4) ;
				continue;
			case 7:
				this.ReadBorderColor( builder.avwt.Borders[ Aspose.Cells.BorderType.BottomBorder], RecordData, offset + 4) ;
				continue;
			case 8:
				this.ReadBorderColor( builder.avwt.Borders[ Aspose.Cells.BorderType.LeftBorder], RecordData, offset + 4) ;
				continue;
			case 9:
				this.ReadBorderColor( builder.avwt.Borders[ Aspose.Cells.BorderType.RightBorder], RecordData, offset + 4) ;
				continue;
			case 10:
				// Only the position of the diagonal colour is kept here. The up and down flags
				// (types 13 and 14) may come after it, so the colour is applied once the loop
				// ends.
				diagonalOffset = offset;
				continue;
			case 11:
				this.ReadBorderColor( builder.avwt.Borders[ Aspose.Cells.BorderType.Vertical], RecordData, offset + 4) ;
				continue;
			case 12:
				this.ReadBorderColor( builder.avwt.Borders[ Aspose.Cells.BorderType.Horizontal], RecordData, offset + 4) ;
				continue;
			case 13:
				hasDiagonalUp = RecordData[ offset + 4] == 1;
				continue;
			case 14:
				hasDiagonalDown = RecordData[ offset + 4] == 1;
				continue;
			case 15:
				builder.avwt.HorizontalAlignment = FormatCodeConverter.HorizontalAlignmentFromCode( RecordData[ offset + 4]) ;
				continue;
			case 16:
				builder.avwt.VerticalAlignment = FormatCodeConverter.VerticalAlignmentFromCode( (int)RecordData[ offset + 4]) ;
				continue;
			case 17:
				builder.avwt.RotationAngle = RecordData[ offset + 4];
				continue;
			case 18:
				builder.avwt.chyq( (int)System.BitConverter.ToInt16( RecordData, offset + 4)) ;
				continue;
			case 19:
				// The `continue` statements in this inner switch go to the next property entry.
				// Code 1 gives LeftToRight, code 2 gives RightToLeft, and any other byte gives
				// Context.
				switch (RecordData[ offset + 4])
				{
					case 1:
						builder.avwt.TextDirection = Aspose.Cells.TextDirectionType.LeftToRight;
						continue;
					case 2:
						builder.avwt.TextDirection = Aspose.Cells.TextDirectionType.RightToLeft;
						continue;
					default:
						builder.avwt.TextDirection = Aspose.Cells.TextDirectionType.Context;
						continue;
				}
			case 20:
				builder.avwt.IsTextWrapped = RecordData[ offset + 4] != 0;
				continue;
			case 22:
				builder.avwt.ShrinkToFit = RecordData[ offset + 4] != 0;
				continue;
			case 24:
				builder.avwu().cetl( BinaryRecordCodec.ReadShortString( RecordData, offset + 4), true, Aspose.Cells.FontSchemeType.None) ;
				continue;
			case 25:
				builder.avwu().cfeq( (int)System.BitConverter.ToInt16( RecordData, offset + 4)) ;
				continue;
			case 26:
				builder.avwu().Underline = FormatCodeConverter.FontUnderlineFromCode( (int)System.BitConverter.ToInt16( RecordData, offset + 4)) ;
				continue;
			case 27:
				// Codes 1 and 2 set superscript or subscript. Any other value leaves both flags
				// unchanged.
				switch (RecordData[ offset + 4])
				{
					case 1:
						builder.avwu().IsSuperscript = true;
						continue;
					case 2:
						builder.avwu().IsSubscript = true;
						continue;
				}
				break;
			case 28:
				builder.avwu().IsItalic = RecordData[ offset + 4] != 0;
				continue;
			case 29:
				builder.avwu().IsStrikeout = RecordData[ offset + 4] != 0;
				continue;
			case 34:
				builder.avwu().Charset = RecordData[ offset + 4];
				continue;
			case 35:
				builder.avwu().cfel( RecordData[ offset + 4]) ;
				continue;
			case 36:
				builder.avwu().cfer( (int)System.BitConverter.ToInt16( RecordData, offset + 4)) ;
				continue;
			case 37:
				builder.avwu().SchemeType = FormatCodeConverter.FontSchemeFromCode( RecordData[ offset + 4]) ;
				continue;
			case 38:
				// A format string is stored through chyq, and hasCustomFormat tells case 41 that a
				// string is already present. The string only counts if its entry comes before the
				// type-41 entry in the record.
				formatOffset = offset + 4;
				builder.avwt.chyq( BinaryRecordCodec.ReadShortString( RecordData, formatOffset), true) ;
				hasCustomFormat = true;
				continue;
			case 41:
				numberFormatId = System.BitConverter.ToInt16( RecordData, offset + 4) ;
				// cexx on the shared Dxfs collection keeps the largest number-format id seen over
				// all parsed records. For example, ids 170 and then 165 leave it at 170.
				if (numberFormatId > Worksheets.Dxfs.cexx)
				{
					Worksheets.Dxfs.cexx = numberFormatId;
				}
				// If a custom string came first, the id goes to chys alongside that string.
				// Otherwise, the id converted by cexy becomes the style's Number.
				if (hasCustomFormat)
				{
					builder.avwt.chys( Aspose.Cells.DxfCollection.cexy( numberFormatId)) ;
					continue;
				}
				builder.avwt.Number = Aspose.Cells.DxfCollection.cexy( numberFormatId) ;
				continue;
			case 43:
				builder.avwt.IsFormulaHidden = RecordData[ offset + 4] != 0;
				continue;
			case 44:
				builder.avwt.IsLocked = RecordData[ offset + 4] != 0;
				continue;
			default:
				continue;
			}
		}
		if (diagonalOffset != -1)
		{
			// One type-10 entry supplies the colour for both diagonals, but a diagonal is only set
			// when its flag entry held 1. The length check stops a read at a type-10 entry whose
			// value would start at or past the end of the buffer.
			if (hasDiagonalUp && diagonalOffset + 4 < RecordData.Length)
			{
				diagonalBorder = builder.avwt.Borders[ Aspose.Cells.BorderType.DiagonalUp];
				this.ReadBorderColor( diagonalBorder, RecordData, diagonalOffset + 4) ;
			}
			if (hasDiagonalDown && diagonalOffset + 4 < RecordData.Length)
			{
				this.ReadBorderColor( builder.avwt.Borders[ Aspose.Cells.BorderType.DiagonalDown], RecordData, diagonalOffset + 4) ;
			}
		}
		Worksheets.Dxfs.ceyb( builder.avwt) ;
	}
	private void ReadSortData( Aspose.Cells.DataSorter sorter, BinaryStreamReader reader)
	{
		// Byte 12 holds the sort options: mask 1 sets sorting left to right, mask 2 sets case
		// sensitivity, and mask 4 sets cdcw.
		sorter.SortLeftToRight = (RecordData[ 12] &  1) != 0;
		sorter.CaseSensitive = (RecordData[ 12] &  2) != 0;
		if ((RecordData[ 12] &  4) != 0)
		{
			sorter.cdcw = (FlagType)1;
		}
		Aspose.Cells.DataSorterKey key;
		int index;
		int keyCount;
		string customList;
		int listLength;
		Aspose.Cells.DataSorterKey extraKey;
		ushort keyFlags;
		int lastIndex;
		int sortOnType;
		int cellColor;
		int fontColor;
		Aspose.Cells.CellArea area;
		area = default(Aspose.Cells.CellArea);
		// The rows are 4-byte values at offsets 14 and 18. The columns are read as 2-byte values
		// at 22 and 26, which are still 4 bytes apart.
		area.StartRow = System.BitConverter.ToInt32( RecordData,14) ;
		area.EndRow = System.BitConverter.ToInt32(  RecordData, 18 ) ;
		area.StartColumn = System.BitConverter.ToUInt16( RecordData, 22) ;
		area.EndColumn = System.BitConverter.ToUInt16( RecordData, 26) ;
		sorter.cddd( area) ;
		keyCount = System.BitConverter.ToInt32( RecordData, 30) ;
		// The sort keys follow as separate records with id 2175. keyCount caps how many are read,
		// and a key of unknown type still uses up one count.
		while (keyCount > 0)
		{
			keyCount--;
			this.CurrentRecordId = reader.ReadUInt16(this.ReadBuffer) ;
			if (this.CurrentRecordId != 2175)
			{
				// When a record with another id appears, the reader moves back over the 2-byte id.
				// That way, whatever reads next sees the record from its start.
				reader.SeekRelative(-2) ;
				return;
			}
			this.ReadRecordData( reader, 0) ;
			keyFlags = System.BitConverter.ToUInt16( this.RecordData, 12);
			key =  new Aspose.Cells.DataSorterKey( sorter) ;
			// Bit 0 of the key flags means descending, and bits 1 to 4 give what the key sorts on.
			// For example, flags 0x0005 give (5 >> 1) & 15 = 2, a font-colour key, sorted in
			// descending order.
			sortOnType = keyFlags >> 1 & 15;
			switch (sortOnType)
			{
			case 0:
				customList = null;
				listLength = System.BitConverter.ToInt32( this.RecordData, 38) ;
				// A non-empty list starts at byte 43, and byte 42 chooses its encoding. A 0 means
				// listLength ASCII bytes, and any other value means listLength UTF-16 characters,
				// which is listLength * 2 bytes.
				if (listLength > 0)
				{
					if (this.RecordData[ 42] == 0)
					{
						customList = System.Text.Encoding.ASCII.GetString( this.RecordData, 43, listLength) ;
					}
					else
					{
						customList = System.Text.Encoding.Unicode.GetString( this.RecordData, 43, listLength * 2) ;
					}
				}
				key.cdeg = customList;
				break;
			case 1:
				cellColor = System.BitConverter.ToInt32( RecordData, 30);
				key.cdej( cellColor) ;
				break;
			case 2:
				fontColor = System.BitConverter.ToInt32( RecordData, 30);
				key.cdej( fontColor) ;
				break;
			case 3:
				key.cdej( AlignmentCode.leu( System.BitConverter.ToInt32( RecordData, 30)), System.BitConverter.ToInt32( RecordData, 34)) ;
				break;
			default:
				// An unknown sort type goes to the next key record without adding a key.
				continue;
			}
			if ((keyFlags &  1) != 0)
			{
				key.cdeb = Aspose.Cells.SortOrder.Descending;
			}
			sorter.cddd( key) ;
			// The key record holds its own range at the same offsets as the sorter's area. Rows
			// are used when sorting left to right, and columns otherwise. The end of the range is
			// capped at the sorter area's end.
			if (sorter.SortLeftToRight)
			{
				index = System.BitConverter.ToInt32( RecordData, 14) ;
				lastIndex = System.Math.Min( System.BitConverter.ToInt32( RecordData, 18), area.EndRow) ;
			}
			else
			{
				index = System.BitConverter.ToInt32( RecordData, 22) ;
				lastIndex = System.Math.Min( System.BitConverter.ToInt32( RecordData, 26), area.EndColumn) ;
			}
			key.cdea = index;
			// One extra key is added per further row or column, each a copy of the first key with
			// its own index. For example, columns 2 to 4 with area.EndColumn 3 give one key at 2
			// and one copy at 3.
			while (index < lastIndex)
			{
				index++;
				extraKey =  new Aspose.Cells.DataSorterKey( sorter) ;
				extraKey.cdej( key, (Aspose.Cells.CopyOptions)null) ;
				extraKey.cdea = index;
				sorter.cddd( extraKey) ;
			}
		}
	}
	internal byte[] GetRecordData()
	{
		// This returns the array reference itself, not a copy.
		return this.RecordData;
	}
	internal ushort GetVersion()
	{
		return RecordLength;
	}
	internal void SetVersion( ushort value)
	{
		RecordLength = value;
	}
	private sealed class FormulaTextReader : FormulaTokenVisitor
	{
		/// <summary>
		/// The base visitor is built over a new TokenStreamReader owned by this instance.
		/// </summary>
		private string formulaText;
		internal FormulaTextReader() : base( new TokenStreamReader()) {
		}
	}
}
internal sealed class Digest256Hasher : IByteStream {
	/// <summary>
	/// The five 64-bit words form the whole hash state. Input enters only through state0, 8 bytes
	/// at a time, and each 8-byte block is followed by a full Permute.
	/// </summary>
	private ulong state0;
	private ulong state1;
	private ulong state2;
	private ulong state3;
	private ulong state4;
	/// <summary>
	/// Holds input bytes that do not yet fill an 8-byte block. bufferPosition counts them and stays
	/// between 0 and 7 between calls.
	/// </summary>
	private readonly byte[] buffer = new byte [8];
	private int bufferPosition ;
	public Digest256Hasher() {
		this.Flush() ;
	}
	[System.Runtime.CompilerServices.SpecialName]
	public string AlgorithmName()
	{
		return StringTable.xjd( -301824359);
	}
	public int Position() {
		// Returns 32, the number of bytes DoFinal writes.
		return 32;
	}
	public int Length() {
		// Returns 8, the number of input bytes absorbed per permutation.
		return 8;
	}
	public void ProcessByte( byte input) {
		this.buffer[this.bufferPosition] = input;
		Digest256Hasher hasher = this;
		int next = this.bufferPosition + 1;
		hasher.bufferPosition = next;
		if (next == 8)
		{
			this.state0 ^= ByteConverter2.bujt( this.buffer, 0) ;
			this.Permute() ;
			this.bufferPosition = 0;
		}
	}
	public void ProcessBytes( byte[] input, int offset, int length) {
		ArgumentChecks.bmux( input, offset, length, StringTable.xjd( -301825750)) ;
		if (length < 1)
		{
			return;
		}
		// If the input cannot fill the pending block, it is only buffered. If it can, the buffered
		// part is completed and absorbed first, whole blocks are then absorbed straight from
		// input, and the tail is buffered. For example, with bufferPosition 5 and length 20: 3
		// bytes complete the block, two blocks use 16 bytes, and 1 byte remains buffered.
		int available = 8 - this.bufferPosition ;
		if (length < available)
		{
			System.Array.Copy( input, offset, this.buffer, this.bufferPosition, length) ;
			this.bufferPosition += length;
			return;
		}
		int consumed = 0;
		if (this.bufferPosition > 0)
		{
			System.Array.Copy( input, offset, this.buffer, this.bufferPosition, available) ;
			consumed += available;
			this.state0 ^= ByteConverter2.bujt( this.buffer, 0) ;
			this.Permute() ;
		}
		int remaining;
		while ((remaining = length - consumed) >= 8)
		{
			this.state0 ^= ByteConverter2.bujt( input, offset + consumed) ;
			this.Permute() ;
			consumed += 8;
		}
		System.Array.Copy( input, offset + consumed, this.buffer, 0, remaining) ;
		this.bufferPosition = remaining;
	}
	public int DoFinal( byte[] output, int offset) {
		ArgumentChecks.bmuy( output, offset, 32, StringTable.xjd( -301823028)) ;
		// The first output block is state0 after padding. Each of the three further blocks needs
		// one more Permute. The final Flush resets the state so the instance can hash a new
		// message.
		this.PadAndAbsorb() ;
		ByteConverter2.bujl( this.state0, output, offset) ;
		for (int block = 0; block < 3; block++)
		{
			offset += 8;
			this.Permute() ;
			ByteConverter2.bujl( this.state0,  output, offset) ;
		}
		this.Flush() ;
		return 32;
	}
	public void Flush() {
		// These fixed words are the starting state. The constructor and DoFinal both call this
		// method, so every message starts from the same state.
		this.state0 = 11177464323724596865uL;
		this.state1 = 5459383224871899602uL;
		this.state2 = 12566513473065105434uL;
		this.state3 = 4359436768738168243uL;
		this.state4 = 1899470422303676269uL;
		System.Array.Clear( this.buffer, 0, this.buffer.Length) ;
		this.bufferPosition = 0;
	}
	string IByteStream.ReadText()
	{
		return this.AlgorithmName() ;
	}
	void IByteStream.WriteByte( byte input)
	{
		this.ProcessByte( input) ;
	}
	int IByteStream.ReadBytes( byte[] output, int offset)
	{
		return this.DoFinal( output, offset) ;
	}
	void IByteStream.WriteBytes( byte[] input, int offset, int length)
	{
		this.ProcessBytes( input, offset, length) ;
	}
	private void PadAndAbsorb() {
		int bitCount = this.bufferPosition << 3;
		// The mask keeps only the low bitCount bits of the buffered word, which drops stale bytes
		// left from earlier blocks. For example, with 3 buffered bytes, bitCount is 24 and the
		// mask shifted right by 32 keeps 24 bits. The padding bit is then set at bit 24, just
		// above the data. With an empty buffer the mask is 0, and only bit 0 is set.
		this.state0 ^= ByteConverter2.bujt( this.buffer, 0) & 72057594037927935uL >> 56 - bitCount;
		this.state0 ^= 1uL << bitCount;
		this.Permute() ;
	}
	private void Permute() {
		// There are twelve rounds, and their constants fall by 15 each step, from 240 down to 75.
		this.Round( 240uL) ;
		this.Round( 225uL) ;
		this.Round( 210uL) ;
		this.Round( 195uL) ;
		this.Round( 180uL) ;
		this.Round( 165uL) ;
		this.Round( 150uL) ;
		this.Round( 135uL) ;
		this.Round( 120uL) ;
		this.Round( 105uL) ;
		this.Round( 90uL) ;
		this.Round( 75uL) ;
	}
	private void Round( ulong roundConstant) {
		// The round constant is mixed only into state2. The five new words are built from the old
		// words before any field is overwritten, so each assignment below still sees the old
		// state. Each word is then mixed with two rotations of itself, and state2 is also
		// inverted.
		ulong mixed = this.state2 ^ roundConstant;
		ulong t0 = this.state0 ^ this.state1 ^ mixed ^ this.state3 ^ this.state1 & (this.state0 ^ mixed ^ this.state4);
		ulong t1 = this.state0 ^ mixed ^ this.state3 ^ this.state4 ^ (this.state1 ^ mixed) & (this.state1 ^ this.state3);
		ulong t2 = this.state1 ^ mixed ^ this.state4 ^ this.state3 & this.state4;
		ulong t3 = this.state0 ^ this.state1 ^ mixed ^ ~this.state0 & (this.state3 ^ this.state4);
		ulong t4 = this.state1 ^ this.state3 ^ this.state4 ^ (this.state0 ^ this.state4) & this.state1;
		this.state0 = t0 ^ BitRotator.RotateRight( t0, 19) ^ BitRotator.RotateRight( t0, 28);
		this.state1 = t1 ^ BitRotator.RotateRight( t1, 39) ^ BitRotator.RotateRight( t1, 61);
		this.state2 = ~(t2 ^ BitRotator.RotateRight( t2, 1) ^ BitRotator.RotateRight( t2, 6));
		this.state3 = t3 ^ BitRotator.RotateRight( t3, 10) ^ BitRotator.RotateRight( t3, 17);
		this.state4 = t4 ^ BitRotator.RotateRight( t4, 7) ^ BitRotator.RotateRight( t4, 41);
	}
}
