/*
 * Holds several internal types that work independently of one another. ModuleDumper renders
 * formatting data from an ArchiveSession as text through a CommandWriter: fixed header lines, a
 * default section, one numbered section per font, a base section and one numbered section per
 * container item, after which it closes the writer. BoundedStream is a read-only Stream whose Read
 * serves at most the current entry's length and then seeks the base stream back to a saved
 * position. SpanCollection keeps CellHyperlink objects for cell ranges and clears formulas from
 * the owner worksheet when one is removed. The remaining types are a property bag, a selection
 * helper, a table of static strings and a block transform that delegates to a SegmentLayout.
 */
#pragma warning disable CS8618
#pragma warning disable CS8600
#pragma warning disable CS8601
#pragma warning disable CS8602
#pragma warning disable CS8603
#pragma warning disable CS8625
#pragma warning disable CS1584
#pragma warning disable CS1591
using System;
using System.IO;
using System.Security;
using System.Text;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Drawing2D;

/// <summary>
/// Produces a sectioned text dump. Each section writes its parts in the same order: number format,
/// alignment, fill, font, borders and text flags. WriteModule is the entry point, and the writer it
/// receives is closed when WriteModule finishes.
/// </summary>
internal sealed class ModuleDumper
{
	private ArchiveSession session;
	/// <summary>
	/// Fetched once in the constructor. The default section and the base section both write from
	/// this same cell.
	/// </summary>
	private Cell2 defaultCell;
	internal ModuleDumper(ArchiveSession archiveSession)
	{
		session = archiveSession;
		defaultCell = session.GetMetadata();
	}

	/// <summary>
	/// Writes the fixed header lines and then the sections in a fixed order: default, fonts, base,
	/// cells. Font and cell sections carry their list position as a number, so the output order
	/// follows the order of the session's lists.
	/// </summary>
	internal void WriteModule(CommandWriter writer)
	{
		writer.Write(StringTable2.GetString(1901551953));
		writer.WriteLine(StringTable2.GetString(1901524230));
		writer.WriteLine(StringTable2.GetString(1901524262));
		writer.WriteLine(StringTable2.GetString(1901536807));
		writer.WriteLine(StringTable2.GetString(1901524168));
		writer.WriteLine(StringTable2.GetString(1901524262));
		writer.WriteLine(StringTable2.GetString(1901524201));
		writer.WriteLine(StringTable2.GetString(1901524112));
		writer.WriteLine(StringTable2.GetString(1901524153));
		writer.WriteLine(StringTable2.GetString(1901524130));
		WriteDefaultSection(writer);
		WriteFontSections(writer);
		WriteBaseSection(writer);
		WriteCellSections(writer);
		// The writer is closed here, so the caller must not write to it after this method returns.
		writer.Close();
	}

	/// <summary>
	/// Passes true to both WriteNumberFormat and WriteFont, so this section always contains a
	/// number-format line and a font color line, even when the cell has neither. It ends with two
	/// closing lines, where the base section has one.
	/// </summary>
	private void WriteDefaultSection(CommandWriter writer)
	{
		Cell2 cell = defaultCell;
		writer.WriteLine(StringTable2.GetString(1901524060));
		writer.WriteLine(StringTable2.GetString(1901524042));
		WriteNumberFormat(writer, cell, true);
		WriteAlignment(writer, cell);
		WriteMemberSignature(writer, cell);
		WriteFont(writer, cell.Annotations, true);
		WriteBorders(writer, cell);
		WriteTextFlags(writer, cell);
		writer.WriteLine(StringTable2.GetString(1901524085));
		writer.WriteLine(StringTable2.GetString(1901523987));
	}

	/// <summary>
	/// Writes one section per entry of the status font list, using its index as the section number.
	/// For example, three fonts give sections numbered 0, 1 and 2. Each entry is cast to CellStyle,
	/// so any other object in the list throws InvalidCastException.
	/// </summary>
	private void WriteFontSections(CommandWriter writer)
	{
		System.Collections.ArrayList fonts = session.GetStatus().fontList;
		for (int num = 0; num < fonts.Count; num++)
		{
			CellStyle style = (CellStyle)fonts[num];
			writer.WriteLine(StringTable2.GetString(1901523979) + NumberFormatter.Format(num));
			writer.WriteLine(StringTable2.GetString(1901524042));
			// writeColor is true, so every font section includes a color line, even when the
			// style's ColorInfo is empty.
			WriteFont(writer, style, true);
			writer.WriteLine(StringTable2.GetString(1901538252));
		}
	}

	/// <summary>
	/// Makes the same sequence of calls as WriteDefaultSection on the same cell. Only the opening
	/// strings differ, and it writes a single closing line.
	/// </summary>
	private void WriteBaseSection(CommandWriter writer)
	{
		Cell2 cell = defaultCell;
		writer.WriteLine(StringTable2.GetString(1901524023));
		writer.WriteLine(StringTable2.GetString(1901524030));
		WriteNumberFormat(writer, cell, true);
		WriteAlignment(writer, cell);
		WriteMemberSignature(writer, cell);
		WriteFont(writer, cell.Annotations, true);
		WriteBorders(writer, cell);
		WriteTextFlags(writer, cell);
		writer.WriteLine(StringTable2.GetString(1901523905));
	}

	/// <summary>
	/// The loop index passed to WriteCellSection becomes the number in that cell's section header.
	/// </summary>
	private void WriteCellSections(CommandWriter writer)
	{
		ItemCollection2 cells = session.archive.GetContainer().GetItems();
		for (int num = 0; num < cells.Count; num++)
		{
			Cell2 id = cells[num];
			WriteCellSection(writer, id, num);
		}
	}

	/// <summary>
	/// Merged and non-merged cells get different header strings. Only merged cells get the extra
	/// reference line and the forced number-format fallback, and only non-merged cells can get a
	/// name line. Font and border lines appear only when the cell's raw annotation or validation
	/// data is non-null. Text flags are always written.
	/// </summary>
	private void WriteCellSection(CommandWriter writer, Cell2 cell, int index)
	{
		if (!cell.IsMerged())
		{
			writer.WriteLine(StringTable2.GetString(1901523965) + NumberFormatter.Format(index));
		}
		else
		{
			writer.WriteLine(StringTable2.GetString(1901523944) + NumberFormatter.Format(index));
		}
		writer.WriteLine(StringTable2.GetString(1901524042));
		if (cell.IsMerged())
		{
			string text = StringTable2.GetString(1901523859);
			// A shared index of 0 or below keeps the fixed text. For example, index 4 embeds "4"
			// between the two surrounding strings.
			if (cell.GetSharedIndex() > 0)
			{
				text = StringTable2.GetString(1901523891) + NumberFormatter.Format(cell.GetSharedIndex()) + StringTable2.GetString(1901513157);
			}
			writer.WriteLine(text);
		}
		// writeDefault follows IsMerged, so a non-merged cell with neither a format code nor a
		// formula writes no number-format line at all.
		WriteNumberFormat(writer, cell, cell.IsMerged());
		WriteAlignment(writer, cell);
		WriteMemberSignature(writer, cell);
		if (cell.RawAnnotations != null)
		{
			// writeColor is false here, so the color line is written only when the style's
			// ColorInfo is non-empty.
			WriteFont(writer, cell.Annotations, false);
		}
		if (cell.RawValidation != null)
		{
			WriteBorders(writer, cell);
		}
		WriteTextFlags(writer, cell);
		if (!cell.IsMerged())
		{
			string name = cell.Name;
			// A null or empty name writes nothing.
			if (name != null && name.Length > 0)
			{
				writer.WriteLine(StringTable2.GetString(1901523793) + name + StringTable2.GetString(1901513157));
			}
		}
		writer.WriteLine(StringTable2.GetString(1901538252));
	}

	/// <summary>
	/// Combines two independent flags on one line. Each flag selects one of two fixed strings, so
	/// all four combinations are possible.
	/// </summary>
	private void WriteTextFlags(CommandWriter writer, Cell2 cell)
	{
		writer.WriteLine(StringTable2.GetString(1901523782) + (cell.IsWrapped() ? StringTable2.GetString(1901523823) : StringTable2.GetString(1901523839)) + (cell.IsUnderlined() ? StringTable2.GetString(1901542582) : StringTable2.GetString(1901523741)) + StringTable2.GetString(1901513157));
	}

	/// <summary>
	/// A positive format code wins over a formula. The code's text is looked up through the
	/// workbook's format table. A formula is used only when the code is 0 or less and the formula
	/// is non-empty. For example, code 0 with formula "" leaves format null. That writes the
	/// fallback line when writeDefault is true, and nothing otherwise.
	/// </summary>
	private void WriteNumberFormat(CommandWriter writer, Cell2 cell, bool writeDefault)
	{
		string format = null;
		if (cell.GetFormatCode() > 0 || cell.GetFormula() != null)
		{
			if (cell.GetFormatCode() > 0)
			{
				format = cell.Sheet.GetWorkbook().GetSettings()
					.GetFormats()
					.GetFormatText(cell.GetFormatCode());
			}
			else if (cell.GetFormula() != null && cell.GetFormula().Length > 0)
			{
				format = cell.GetFormula();
			}
		}
		if (format != null && format.Length > 0)
		{
			// The chosen text is passed through EscapeCsv before it is wrapped in the surrounding
			// fixed strings.
			format = TextEscaper.EscapeCsv(format);
			writer.WriteLine(StringTable2.GetString(1901523723) + format.ToString() + StringTable2.GetString(1901513102));
			return;
		}
		if (writeDefault)
		{
			writer.WriteLine(StringTable2.GetString(1901523748));
		}
	}

	/// <summary>
	/// Writes two alignment lines, a shrink-to-fit line and, when they are set, level and rotation
	/// lines. The first line converts GetPatternType with HorizontalAlignToText. The second
	/// converts GetHorizontalAlign with PatternToText.
	/// </summary>
	private void WriteAlignment(CommandWriter writer, Cell2 cell)
	{
		writer.WriteLine(StringTable2.GetString(1901583366) + TextEscaper.HorizontalAlignToText(cell.GetPatternType()) + StringTable2.GetString(1901513157));
		writer.WriteLine(StringTable2.GetString(1901583366) + TextEscaper.PatternToText(cell.GetHorizontalAlign()) + StringTable2.GetString(1901513157));
		if (cell.IsShrinkToFit())
		{
			writer.WriteLine(StringTable2.GetString(1901523654));
		}
		else
		{
			writer.WriteLine(StringTable2.GetString(1901523683));
		}
		// A level of 0 or below writes neither the level line nor the indent line.
		if (cell.GetLevel() > 0)
		{
			writer.WriteLine(StringTable2.GetString(1901523612) + NumberFormatter.Format(cell.GetLevel()) + StringTable2.GetString(1901513157));
			int num = GetIndentWidth(cell);
			// Reads the character at index 11 of the converted text, so that text must be at least
			// 12 characters long or an IndexOutOfRangeException is thrown. 'l' and 'r' choose
			// between the two indent lines. Any other character writes no indent line.
			char c = TextEscaper.HorizontalAlignToText(cell.GetPatternType())[11];
			if (c == 'l')
			{
				writer.WriteLine(StringTable2.GetString(1901523642) + NumberFormatter.Format(num) + StringTable2.GetString(1901523537));
			}
			else if (c == 'r')
			{
				writer.WriteLine(StringTable2.GetString(1901523547) + NumberFormatter.Format(num) + StringTable2.GetString(1901523537));
			}
		}
		// 255 is matched first and written as a fixed line. 0 writes nothing. Any other value is
		// written as a number, so 45 writes "45" between the fixed strings.
		if (cell.GetRotation() == 255)
		{
			writer.WriteLine(StringTable2.GetString(1901523569));
		}
		else if (cell.GetRotation() != 0)
		{
			writer.WriteLine(StringTable2.GetString(1901523564) + NumberFormatter.Format(cell.GetRotation()) + StringTable2.GetString(1901513157));
		}
	}

	/// <summary>
	/// Measures one fixed string against the cell through the session accumulator and scales the
	/// result by the level. For example, a measured width of 7 at level 3 returns 21.
	/// </summary>
	private int GetIndentWidth(Cell2 cell)
	{
		int width = session.GetAccumulator().MeasureText(cell, StringTable2.GetString(1901523457));
		return width * cell.GetLevel();
	}

	/// <summary>
	/// Builds two lines from the cell's fill kind. color and text both start as the same fixed
	/// string, and arg starts empty. For Solid, only the first line's color can change, to
	/// BackgroundColor, and only when SecondaryColor is non-empty; arg becomes a fixed string. For
	/// None, the defaults are written. Every other kind can set color from ForegroundColor and text
	/// from BackgroundColor, each under its own non-empty check, and uses the kind's converted text
	/// as arg.
	/// </summary>
	public void WriteMemberSignature(CommandWriter writer, Cell2 cell)
	{
		string color = StringTable2.GetString(1901527998);
		string text = StringTable2.GetString(1901527998);
		string arg = string.Empty;
		switch (cell.Kind)
		{
		case CellKind.Solid:
			if (!cell.SecondaryColor.IsEmpty())
			{
				color = StringTable2.GetString(1901582761) + NumberFormatter.Format(cell.BackgroundColor);
			}
			arg = StringTable2.GetString(1901523465);
			break;
		case CellKind.None:
			break;
		default:
			if (!cell.PrimaryColor.IsEmpty())
			{
				color = StringTable2.GetString(1901582761) + NumberFormatter.Format(cell.ForegroundColor);
			}
			if (!cell.SecondaryColor.IsEmpty())
			{
				text = StringTable2.GetString(1901582761) + NumberFormatter.Format(cell.BackgroundColor);
			}
			arg = StringTable2.GetString(1901583366) + TextEscaper.NumberFormatToText(cell.Kind);
			break;
		}
		writer.WriteLine(StringTable2.GetString(1901523509) + color + StringTable2.GetString(1901513157));
		// text and arg are concatenated without a separator, so any spacing must come from the
		// strings themselves.
		writer.WriteLine(StringTable2.GetString(1901523494) + text + arg + StringTable2.GetString(1901513157));
	}

	/// <summary>
	/// Writes the font as a series of lines. The color line appears when ColorInfo is non-empty or
	/// writeColor is true. Width and weight lines are always written. Strikethrough picks one of
	/// two lines. The shadow line appears only when shadow is set, and the family line only when
	/// the family is not AccessLevel.Default. The last line carries the font name.
	/// </summary>
	private void WriteFont(CommandWriter writer, CellStyle style, bool writeColor)
	{
		if (!style.ColorInfo.IsEmpty() || writeColor)
		{
			writer.WriteLine(StringTable2.GetString(1901523418) + NumberFormatter.Format(style.GetColor()) + StringTable2.GetString(1901513157));
		}
		writer.WriteLine(StringTable2.GetString(1901523403) + NumberFormatter.Format(style.GetWidthChars()) + StringTable2.GetString(1901523453));
		writer.WriteLine(StringTable2.GetString(1901523431) + NumberFormatter.Format(style.GetWeight()) + StringTable2.GetString(1901513157));
		if (style.IsStrikethrough())
		{
			writer.WriteLine(StringTable2.GetString(1901523355));
		}
		else
		{
			writer.WriteLine(StringTable2.GetString(1901523381));
		}
		if (style.IsShadow())
		{
			writer.WriteLine(StringTable2.GetString(1901523375));
		}
		if (style.GetFamily() != AccessLevel.Default)
		{
			writer.WriteLine(StringTable2.GetString(1901583366) + TextEscaper.HorizontalAlignToText(style.GetFamily()));
		}
		// A non-zero indent appends the indent value after the name, joined with a separator
		// string. Otherwise the name is closed with a different ending string.
		if (style.GetIndent() != 0)
		{
			CommandWriter target = writer;
			string[] array = new string[5]
			{
				StringTable2.GetString(1901523314),
				style.GetFontName(),
				StringTable2.GetString(1901523305),
				Convert.ToString(style.GetIndent()),
				StringTable2.GetString(1901513157)
			};
			target.WriteLine(string.Concat(array));
		}
		else
		{
			writer.WriteLine(StringTable2.GetString(1901523314) + style.GetFontName() + StringTable2.GetString(1901513102));
		}
	}

	/// <summary>
	/// Without validation data a single fixed line is written. With it, the four sides are always
	/// written, and the two diagonals only when their entries are non-null. The four sides are read
	/// without a null check, so HasValidation returning true requires those four entries to be
	/// present.
	/// </summary>
	private void WriteBorders(CommandWriter writer, Cell2 cell)
	{
		if (cell.HasValidation())
		{
			writer.WriteLine(StringTable2.GetString(1901523216) + GetBorderText(cell, BorderIndex.Top) + StringTable2.GetString(1901513157));
			writer.WriteLine(StringTable2.GetString(1901523205) + GetBorderText(cell, BorderIndex.Right) + StringTable2.GetString(1901513157));
			writer.WriteLine(StringTable2.GetString(1901523256) + GetBorderText(cell, BorderIndex.Bottom) + StringTable2.GetString(1901513157));
			writer.WriteLine(StringTable2.GetString(1901523246) + GetBorderText(cell, BorderIndex.Left) + StringTable2.GetString(1901513157));
			if (cell.Validation[BorderIndex.DiagonalDown] != null)
			{
				writer.WriteLine(StringTable2.GetString(1901523138) + GetBorderText(cell, BorderIndex.DiagonalDown) + StringTable2.GetString(1901513157));
			}
			if (cell.Validation[BorderIndex.DiagonalUp] != null)
			{
				writer.WriteLine(StringTable2.GetString(1901523196) + GetBorderText(cell, BorderIndex.DiagonalUp) + StringTable2.GetString(1901513157));
			}
		}
		else
		{
			writer.WriteLine(StringTable2.GetString(1901523092));
		}
	}

	/// <summary>
	/// A None line style returns one fixed string and skips the color. Otherwise the result is the
	/// style's text followed by either the formatted border color, when colorSettings is non-empty,
	/// or a fixed suffix.
	/// </summary>
	private string GetBorderText(Cell2 cell, BorderIndex index)
	{
		BorderFormat border = cell.Validation[index];
		BorderStyle lineStyle = border.LineStyle;
		if (lineStyle == BorderStyle.None)
		{
			return StringTable2.GetString(1901556961);
		}
		StringBuilder stringBuilder = new StringBuilder(TextEscaper.BorderStyleToText(lineStyle));
		if (!border.colorSettings.IsEmpty())
		{
			stringBuilder.Append(StringTable2.GetString(1901523080) + NumberFormatter.Format(border.Color));
		}
		else
		{
			stringBuilder.Append(StringTable2.GetString(1901523123));
		}
		return stringBuilder.ToString();
	}
}

/// <summary>
/// Plain storage over DataBlock with no validation. The Payload setter stores the array reference
/// it is given.
/// </summary>
internal sealed class ChunkHeader : DataBlock
{
	private int version;
	private byte[] payload;
	private long timestamp;
	private int flags;
	public ChunkHeader()
	{
	}

	public int Version
	{
		get
		{
			return version;
		}
		set
		{
			version = value;
		}
	}

	public byte[] Payload
	{
		get
		{
			return payload;
		}
		set
		{
			payload = value;
		}
	}

	public long Timestamp
	{
		get
		{
			return timestamp;
		}
		set
		{
			timestamp = value;
		}
	}

	public int Flags
	{
		get
		{
			return flags;
		}
		set
		{
			flags = value;
		}
	}
}

/// <summary>
/// Read-only wrapper whose Read returns at most `remaining` bytes from the current entry stream.
/// Once the entry is used up, it seeks the base stream back to resumePosition. Length, Position,
/// CanSeek and Seek all act on the base stream, not on the entry.
/// </summary>
internal sealed class BoundedStream : Stream
{
	private int bufferSize;
	private Stream baseStream;
	private Encoding textEncoding;
	private FileEntry entry;
	private bool reserved;
	/// <summary>
	/// When true, the next Read opens the entry first.
	/// </summary>
	private bool entryPending;
	private StreamDecoder decoder;
	private CountingStream2 entryStream;
	/// <summary>
	/// Bytes still to be served from the current entry. 0 makes Read return 0.
	/// </summary>
	private long remaining;
	internal string Name;
	/// <summary>
	/// Base stream position that Read seeks back to once `remaining` reaches 0.
	/// </summary>
	private long resumePosition;
	private string description;
	private bool leaveOpen;
	private bool disposed;
	private bool positionChanged;
	/// <summary>
	/// Set only by Read when it is called after disposal.
	/// </summary>
	private bool readAfterDispose;
	/// <summary>
	/// Passes leaveStreamOpen false, so disposing this wrapper also disposes the base stream.
	/// </summary>
	public BoundedStream(Stream stream)
		: this(stream, false)
	{
	}

	public BoundedStream(Stream stream, bool leaveStreamOpen)
	{
		Initialize(stream, leaveStreamOpen, null);
	}

	/// <summary>
	/// Stores the base stream before checking it, and throws when the stream cannot be read, so no
	/// decoder or encoding is set up for an unreadable stream. Both public constructors pass a null
	/// description, so the fixed fallback text is always used.
	/// </summary>
	private void Initialize(Stream stream, bool leaveStreamOpen, string streamDescription)
	{
		baseStream = stream;
		if (!baseStream.CanRead)
		{
			throw new ReportProcessingException(StringTable2.GetString(1901458809));
		}
		decoder = new StreamDecoder(this);
		textEncoding = Encoding.GetEncoding(StringTable2.GetString(1901445752));
		leaveOpen = leaveStreamOpen;
		positionChanged = true;
		description = streamDescription ?? StringTable2.GetString(1901459289);
	}

	/// <summary>
	/// Reports the description together with the leaveOpen setting.
	/// </summary>
	public override string ToString()
	{
		return string.Format(StringTable2.GetString(1901458714), description, leaveOpen);
	}

	public Encoding TextEncoding
	{
		get
		{
			return textEncoding;
		}
		set
		{
			textEncoding = value;
		}
	}

	public int BufferSize
	{
		get
		{
			return bufferSize;
		}
		set
		{
			bufferSize = value;
		}
	}

	/// <summary>
	/// Sets `remaining` to the full length of the newly opened entry stream. Clearing entryPending
	/// ensures the entry is opened once rather than on every Read.
	/// </summary>
	private void OpenEntry()
	{
		entryStream = entry.OpenStream();
		remaining = (entryStream.Length);
		entryPending = false;
	}

	internal Stream GetBaseStream()
	{
		return baseStream;
	}

	/// <summary>
	/// Throws after disposal. Each call asks the entry stream for min(count, remaining) bytes and
	/// subtracts what was actually read. For example, with remaining 10 and count 4, up to 4 bytes
	/// are read. When remaining is 3 and count is 4, only 3 are requested. After the read that
	/// brings it to 0, the base stream is repositioned, and later calls return 0.
	/// </summary>
	public override int Read(byte[] buffer, int offset, int count)
	{
		if (disposed)
		{
			readAfterDispose = true;
			throw new InvalidOperationException(StringTable2.GetString(1901458727));
		}
		if (entryPending)
		{
			OpenEntry();
		}
		if (remaining == 0)
		{
			return 0;
		}
		// The cast to int is reached only when remaining is at most count, so the value fits.
		int num = (remaining > count) ? count : ((int)remaining);
		int num2 = entryStream.Read(buffer, offset, num);
		remaining -= num2;
		if (remaining == 0)
		{
			entryStream.GetCounterValue();
			baseStream.Seek(resumePosition, SeekOrigin.Begin);
		}
		return num2;
	}

	/// <summary>
	/// Returns at once if already disposed, so repeated calls do nothing. The base stream is
	/// disposed only on the disposing path and only when leaveOpen is false. disposed is set on
	/// both paths.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposed)
		{
			return;
		}
		if (disposing)
		{
			if (readAfterDispose)
			{
				return;
			}
			if (!leaveOpen)
			{
				baseStream.Dispose();
			}
		}
		disposed = true;
	}

	/// <summary>
	/// CanRead is always true, CanWrite is always false, and the other two values are taken from
	/// the base stream.
	/// </summary>
	public override bool CanRead => true;

	public override bool CanSeek => baseStream.CanSeek;

	public override bool CanWrite => false;

	/// <summary>
	/// This is the whole base stream's length, not the length of the current entry.
	/// </summary>
	public override long Length => baseStream.Length;

	public override long Position
	{
		get
		{
			return baseStream.Position;
		}
		// Routed through Seek, so setting Position also sets positionChanged.
		set
		{
			Seek(value, SeekOrigin.Begin);
		}
	}

	/// <summary>
	/// Flush, Write and SetLength all throw NotSupportedException.
	/// </summary>
	public override void Flush()
	{
		throw new NotSupportedException(StringTable2.GetString(1901458633));
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
		throw new NotSupportedException(StringTable2.GetString(1901458677));
	}

	/// <summary>
	/// Marks the position as changed and then forwards the seek unchanged to the base stream.
	/// </summary>
	public override long Seek(long offset, SeekOrigin origin)
	{
		positionChanged = true;
		long result = baseStream.Seek(offset, origin);
		return result;
	}

	public override void SetLength(long value)
	{
		throw new NotSupportedException();
	}
}

/// <summary>
/// List of CellHyperlink objects, each covering a rectangular cell range. When the owner is a
/// Worksheet2, RemoveCellAt also clears formulas in the removed range. With any other owner it only
/// removes the item.
/// </summary>
internal sealed class SpanCollection : CollectionBase
{
	private object owner;
	internal SpanCollection(object collectionOwner)
	{
		owner = collectionOwner;
	}

	/// <summary>
	/// Returns null for any owner that is not a Worksheet2, including a null owner.
	/// </summary>
	internal Worksheet2 GetOwnerTable()
	{
		if (owner is Worksheet2)
		{
			return (Worksheet2)owner;
		}
		return null;
	}

	/// <summary>
	/// The last row and column are derived as first + count - 1. For example, row 3, column 2 with
	/// 2 rows and 4 columns gives last row 4 and last column 5, and CheckRangeIndex validates that
	/// range. The prefix tests run on a lowercased copy, while the stored address keeps its
	/// original case. A null address throws at ToLower. Returns the new link's index.
	/// </summary>
	public int AddCell(int row, int column, int totalRows, int totalColumns, string address)
	{
		NumericText.CheckRangeIndex(row, column, row + (totalRows - 1), column + (totalColumns - 1));
		string text = address.ToLower();
		CellRange2 bounds = default(CellRange2);
		bounds.FirstRow = row;
		bounds.FirstColumn = column;
		bounds.LastRow = row + (totalRows - 1);
		bounds.LastColumn = column + (totalColumns - 1);
		CellRange2 range = bounds;
		CellHyperlink link = new CellHyperlink(this, range);
		link.ApplyLinkAddress(address);
		// Addresses matching none of the four prefixes become visible. They are also enabled when
		// their second character is ':' and they are longer than two characters, for example
		// "C:\a".
		if (!text.StartsWith(StringTable2.GetString(1901521544)) && !text.StartsWith(StringTable2.GetString(1901521588)) && !text.StartsWith(StringTable2.GetString(1901521569)) && !text.StartsWith(StringTable2.GetString(1901521580)))
		{
			link.LinkVisible = true;
			if (address.Length > 2 && address[1] == ':')
			{
				link.LinkEnabled = true;
			}
		}
		// The link address set by ApplyLinkAddress above is overwritten here. For one prefix a
		// fixed string is put in front of the address.
		if (text.StartsWith(StringTable2.GetString(1901521588)))
		{
			link.LinkAddress = StringTable2.GetString(1901544293) + address;
		}
		else
		{
			link.LinkAddress = address;
		}
		InnerList.Add(link);
		return base.Count - 1;
	}

	/// <summary>
	/// Used by InsertCell for addresses that match none of the prefixes. Sets the address and the
	/// link text to the same string, always makes the link visible, and enables it under the same
	/// ':' rule as AddCell.
	/// </summary>
	private int AddInternalCell(int row, int column, int totalRows, int totalColumns, string address)
	{
		NumericText.CheckRangeIndex(row, column, row + (totalRows - 1), column + (totalColumns - 1));
		CellRange2 bounds;
		bounds = new CellRange2();
		bounds.FirstRow = row;
		bounds.FirstColumn = column;
		bounds.LastRow = row + (totalRows - 1);
		bounds.LastColumn = column + (totalColumns - 1);
		CellRange2 range = bounds;
		CellHyperlink link = new CellHyperlink(this, range);
		link.LinkAddress = address;
		link.SetLinkText(address);
		link.LinkVisible = true;
		if (address.Length > 2 && address[1] == ':')
		{
			link.LinkEnabled = true;
		}
		InnerList.Add(link);
		return InnerList.Count - 1;
	}

	/// <summary>
	/// Non-prefixed addresses are handed to AddInternalCell, which validates the range a second
	/// time. Prefixed addresses get their address and text set but no visibility or enabled flag.
	/// </summary>
	internal int InsertCell(int row, int column, int totalRows, int totalColumns, string address)
	{
		NumericText.CheckRangeIndex(row, column, row + (totalRows - 1), column + (totalColumns - 1));
		string text = address.ToLower();
		if (!text.StartsWith(StringTable2.GetString(1901521544)) && !text.StartsWith(StringTable2.GetString(1901521588)) && !text.StartsWith(StringTable2.GetString(1901521569)) && !text.StartsWith(StringTable2.GetString(1901521580)))
		{
			return AddInternalCell(row, column, totalRows, totalColumns, address);
		}
		CellRange2 bounds;
		bounds = new CellRange2();
		bounds.FirstRow = row;
		bounds.FirstColumn = column;
		bounds.LastRow = row + (totalRows - 1);
		bounds.LastColumn = column + (totalColumns - 1);
		CellRange2 range = bounds;
		CellHyperlink link = new CellHyperlink(this, range);
		link.LinkAddress = address;
		link.SetLinkText(address);
		InnerList.Add(link);
		return InnerList.Count - 1;
	}

	/// <summary>
	/// Parses the cell name into a row and a column, then delegates to the numeric AddCell.
	/// </summary>
	public int AddCell(string cellName, int totalRows, int totalColumns, string address)
	{
		int row;
		int column;
		DateConverter.ParseAddress(cellName, out row, out column);
		return AddCell(row, column, totalRows, totalColumns, address);
	}

	/// <summary>
	/// Counts are derived from the two corners. For example, rows 2 to 5 give 4 rows. Text and
	/// tooltip are applied only when they are non-null and non-empty. Returns the index reported by
	/// AddCell, which is also used to fetch the new link.
	/// </summary>
	public int AddCellByRange(string firstCellName, string lastCellName, string address, string text, string tooltip)
	{
		DateConverter.ParseAddress(firstCellName, out int firstRow, out var firstColumn);
		DateConverter.ParseAddress(lastCellName, out int lastRow, out var lastColumn);
		int num = AddCell(firstRow, firstColumn, lastRow - firstRow + 1, lastColumn - firstColumn + 1, address);
		CellHyperlink link = (CellHyperlink)InnerList[num];
		if (text != null && text != string.Empty)
		{
			link.ApplyLinkText(text);
		}
		if (tooltip != null && tooltip != string.Empty)
		{
			link.LinkTooltip = tooltip;
		}
		return num;
	}

	/// <summary>
	/// Appends an existing link with no range check and no address handling.
	/// </summary>
	internal int AddItem(CellHyperlink link)
	{
		InnerList.Add(link);
		return base.Count - 1;
	}

	public CellHyperlink this[int index]
	{
		get
		{
			return (CellHyperlink)InnerList[index];
		}
	}

	/// <summary>
	/// Removes the item only. Unlike RemoveCellAt, it leaves the cells' formulas untouched.
	/// </summary>
	internal void RemoveItem(int index)
	{
		InnerList.RemoveAt(index);
	}

	/// <summary>
	/// The link is read before removal so its range stays available after the item is gone. For a
	/// worksheet owner, every row and column in that range is visited, and each cell that exists
	/// gets a null formula attached. Missing rows and missing cells are skipped.
	/// </summary>
	public void RemoveCellAt(int index)
	{
		CellHyperlink link = (CellHyperlink)InnerList[index];
		InnerList.RemoveAt(index);
		Worksheet2 sheet = GetOwnerTable();
		if (sheet == null)
		{
			return;
		}
		SegmentList rows = sheet.CellTable.GetRows();
		CellRange2 range = link.Position;
		for (int i = range.FirstRow; i <= range.LastRow; i++)
		{
			SheetRow row = rows.GetOrCreateEntry(i, true, false);
			if (row == null)
			{
				continue;
			}
			for (int j = range.FirstColumn; j <= range.LastColumn; j++)
			{
				Cell cell = row.FindCell(j);
				if (cell != null)
				{
					cell.AttachFormula(null);
				}
			}
		}
	}
}

/// <summary>
/// Has no state. GetDefaultText returns the same fixed string on every call.
/// </summary>
internal sealed class DefaultValues
{
	public DefaultValues()
	{
	}

	public static string GetDefaultText()
	{
		return StringTable2.GetString(1901434592);
	}
}

/// <summary>
/// selectedIndex starts at -1, and selectedName starts as a fixed string set in the constructor.
/// </summary>
internal sealed class ListItem
{
	internal NamedItemCollection2 parentContext;
	internal string selectedName;
	internal int selectedIndex = -1;
	internal string label;
	internal ArrayList children;
	internal string hint;
	private string description;
	private object textValue;
	internal ListItem(NamedItemCollection2 parent)
	{
		parentContext = parent;
		children = new ArrayList();
		selectedName = StringTable2.GetString(1901557035);
	}

	/// <summary>
	/// Scans the parent's items in order and returns the position of the first item equal to
	/// selectedName. String == is ordinal and case-sensitive. Returns -1 when nothing matches. It
	/// does not update selectedIndex. An item that is not a string throws InvalidCastException.
	/// </summary>
	internal int FindSelectedIndex()
	{
		ArrayList items = parentContext.items;
		for (int i = 0; i < items.Count; i++)
		{
			string text = (string)items[i];
			if (selectedName == text)
			{
				return i;
			}
		}
		return -1;
	}

	public string Description
	{
		get
		{
			return description;
		}
		set
		{
			description = value;
		}
	}

	/// <summary>
	/// The value is stored as an object. Reading returns its ToString, and reading after a null
	/// value returns string.Empty rather than null.
	/// </summary>
	public string Text
	{
		get
		{
			if (textValue != null)
			{
				return textValue.ToString();
			}
			return string.Empty;
		}
		set
		{
			textValue = value;
		}
	}
}

/// <summary>
/// 157 static readonly strings, all fetched from StringTable2 when the type is initialized. Every
/// field is computed on first access to the class, not on first use of a particular field.
/// </summary>
internal sealed class StringTable
{
	public static readonly string Literal001 = StringTable2.GetString(1901547051);
	public static readonly string Literal002 = StringTable2.GetString(1901462066);
	public static readonly string Literal003 = StringTable2.GetString(1901543883);
	public static readonly string Literal004 = StringTable2.GetString(1901462053);
	public static readonly string Literal005 = StringTable2.GetString(1901461971);
	public static readonly string Literal006 = StringTable2.GetString(1901527883);
	public static readonly string Literal007 = StringTable2.GetString(1901461983);
	public static readonly string Literal008 = StringTable2.GetString(1901461963);
	public static readonly string Literal009 = StringTable2.GetString(1901462006);
	public static readonly string Literal010 = StringTable2.GetString(1901502082);
	public static readonly string Literal011 = StringTable2.GetString(1901461989);
	public static readonly string Literal012 = StringTable2.GetString(1901502244);
	public static readonly string Literal013 = StringTable2.GetString(1901461906);
	public static readonly string Literal014 = StringTable2.GetString(1901461891);
	public static readonly string Literal015 = StringTable2.GetString(1901583832);
	public static readonly string Literal016 = StringTable2.GetString(1901571155);
	public static readonly string Literal017 = StringTable2.GetString(1901534962);
	public static readonly string Literal018 = StringTable2.GetString(1901461936);
	public static readonly string Literal019 = StringTable2.GetString(1901461946);
	public static readonly string Literal020 = StringTable2.GetString(1901461924);
	public static readonly string Literal021 = StringTable2.GetString(1901461844);
	public static readonly string Literal022 = StringTable2.GetString(1901461829);
	public static readonly string Literal023 = StringTable2.GetString(1901502285);
	public static readonly string Literal024 = StringTable2.GetString(1901461873);
	public static readonly string Literal025 = StringTable2.GetString(1901461887);
	public static readonly string Literal026 = StringTable2.GetString(1901461865);
	public static readonly string Literal027 = StringTable2.GetString(1901461780);
	public static readonly string Literal028 = StringTable2.GetString(1901461760);
	public static readonly string Literal029 = StringTable2.GetString(1901461811);
	public static readonly string Literal030 = StringTable2.GetString(1901461794);
	public static readonly string Literal031 = StringTable2.GetString(1901461717);
	public static readonly string Literal032 = StringTable2.GetString(1901461703);
	public static readonly string Literal033 = StringTable2.GetString(1901461754);
	public static readonly string Literal034 = StringTable2.GetString(1901461736);
	public static readonly string Literal035 = StringTable2.GetString(1901461650);
	public static readonly string Literal036 = StringTable2.GetString(1901461662);
	public static readonly string Literal037 = StringTable2.GetString(1901461647);
	public static readonly string Literal038 = StringTable2.GetString(1901461689);
	public static readonly string Literal039 = StringTable2.GetString(1901461668);
	public static readonly string Literal040 = StringTable2.GetString(1901461586);
	public static readonly string Literal041 = StringTable2.GetString(1901461569);
	public static readonly string Literal042 = StringTable2.GetString(1901461617);
	public static readonly string Literal043 = StringTable2.GetString(1901461630);
	public static readonly string Literal044 = StringTable2.GetString(1901536709);
	public static readonly string Literal045 = StringTable2.GetString(1901461520);
	public static readonly string Literal046 = StringTable2.GetString(1901461535);
	public static readonly string Literal047 = StringTable2.GetString(1901461553);
	public static readonly string Literal048 = StringTable2.GetString(1901536826);
	public static readonly string Literal049 = StringTable2.GetString(1901461538);
	public static readonly string Literal050 = StringTable2.GetString(1901461551);
	public static readonly string Literal051 = StringTable2.GetString(1901465563);
	public static readonly string Literal052 = StringTable2.GetString(1901465544);
	public static readonly string Literal053 = StringTable2.GetString(1901534595);
	public static readonly string Literal054 = StringTable2.GetString(1901465595);
	public static readonly string Literal055 = StringTable2.GetString(1901465576);
	public static readonly string Literal056 = StringTable2.GetString(1901465496);
	public static readonly string Literal057 = StringTable2.GetString(1901465483);
	public static readonly string Literal058 = StringTable2.GetString(1901465528);
	public static readonly string Literal059 = StringTable2.GetString(1901465518);
	public static readonly string Literal060 = StringTable2.GetString(1901465438);
	public static readonly string Literal061 = StringTable2.GetString(1901542582);
	public static readonly string Literal062 = StringTable2.GetString(1901571084);
	public static readonly string Literal063 = StringTable2.GetString(1901465456);
	public static readonly string Literal064 = StringTable2.GetString(1901465468);
	public static readonly string Literal065 = StringTable2.GetString(1901465451);
	public static readonly string Literal066 = StringTable2.GetString(1901465368);
	public static readonly string Literal067 = StringTable2.GetString(1901465348);
	public static readonly string Literal068 = StringTable2.GetString(1901465393);
	public static readonly string Literal069 = StringTable2.GetString(1901465405);
	public static readonly string Literal070 = StringTable2.GetString(1901465384);
	public static readonly string Literal071 = StringTable2.GetString(1901465306);
	public static readonly string Literal072 = StringTable2.GetString(1901465288);
	public static readonly string Literal073 = StringTable2.GetString(1901465342);
	public static readonly string Literal074 = StringTable2.GetString(1901583906);
	public static readonly string Literal075 = StringTable2.GetString(1901465240);
	public static readonly string Literal076 = StringTable2.GetString(1901465228);
	public static readonly string Literal077 = StringTable2.GetString(1901465276);
	public static readonly string Literal078 = StringTable2.GetString(1901465171);
	public static readonly string Literal079 = StringTable2.GetString(1901465153);
	public static readonly string Literal080 = StringTable2.GetString(1901465202);
	public static readonly string Literal081 = StringTable2.GetString(1901465185);
	public static readonly string Literal082 = StringTable2.GetString(1901465104);
	public static readonly string Literal083 = StringTable2.GetString(1901465114);
	public static readonly string Literal084 = StringTable2.GetString(1901465099);
	public static readonly string Literal085 = StringTable2.GetString(1901465142);
	public static readonly string Literal086 = StringTable2.GetString(1901465123);
	public static readonly string Literal087 = StringTable2.GetString(1901465041);
	public static readonly string Literal088 = StringTable2.GetString(1901465055);
	public static readonly string Literal089 = StringTable2.GetString(1901465074);
	public static readonly string Literal090 = StringTable2.GetString(1901465056);
	public static readonly string Literal091 = StringTable2.GetString(1901465071);
	public static readonly string Literal092 = StringTable2.GetString(1901464984);
	public static readonly string Literal093 = StringTable2.GetString(1901464964);
	public static readonly string Literal094 = StringTable2.GetString(1901465010);
	public static readonly string Literal095 = StringTable2.GetString(1901528115);
	public static readonly string Literal096 = StringTable2.GetString(1901465023);
	public static readonly string Literal097 = StringTable2.GetString(1901464913);
	public static readonly string Literal098 = StringTable2.GetString(1901464925);
	public static readonly string Literal099 = StringTable2.GetString(1901464907);
	public static readonly string Literal100 = StringTable2.GetString(1901464957);
	public static readonly string Literal101 = StringTable2.GetString(1901464937);
	public static readonly string Literal102 = StringTable2.GetString(1901464850);
	public static readonly string Literal103 = StringTable2.GetString(1901464835);
	public static readonly string Literal104 = StringTable2.GetString(1901536721);
	public static readonly string Literal105 = StringTable2.GetString(1901536731);
	public static readonly string Literal106 = StringTable2.GetString(1901464880);
	public static readonly string Literal107 = StringTable2.GetString(1901464893);
	public static readonly string Literal108 = StringTable2.GetString(1901464877);
	public static readonly string Literal109 = StringTable2.GetString(1901464795);
	public static readonly string Literal110 = StringTable2.GetString(1901464772);
	public static readonly string Literal111 = StringTable2.GetString(1901464817);
	public static readonly string Literal112 = StringTable2.GetString(1901464801);
	public static readonly string Literal113 = StringTable2.GetString(1901464721);
	public static readonly string Literal114 = StringTable2.GetString(1901464707);
	public static readonly string Literal115 = StringTable2.GetString(1901464752);
	public static readonly string Literal116 = StringTable2.GetString(1901464767);
	public static readonly string Literal117 = StringTable2.GetString(1901464749);
	public static readonly string Literal118 = StringTable2.GetString(1901464662);
	public static readonly string Literal119 = StringTable2.GetString(1901464643);
	public static readonly string Literal120 = StringTable2.GetString(1901464689);
	public static readonly string Literal121 = StringTable2.GetString(1901549142);
	public static readonly string Literal122 = StringTable2.GetString(1901464698);
	public static readonly string Literal123 = StringTable2.GetString(1901464683);
	public static readonly string Literal124 = StringTable2.GetString(1901464601);
	public static readonly string Literal125 = StringTable2.GetString(1901464578);
	public static readonly string Literal126 = StringTable2.GetString(1901464627);
	public static readonly string Literal127 = StringTable2.GetString(1901464639);
	public static readonly string Literal128 = StringTable2.GetString(1901464622);
	public static readonly string Literal129 = StringTable2.GetString(1901528339);
	public static readonly string Literal130 = StringTable2.GetString(1901464541);
	public static readonly string Literal131 = StringTable2.GetString(1901464518);
	public static readonly string Literal132 = StringTable2.GetString(1901464564);
	public static readonly string Literal133 = StringTable2.GetString(1901464545);
	public static readonly string Literal134 = StringTable2.GetString(1901464464);
	public static readonly string Literal135 = StringTable2.GetString(1901464477);
	public static readonly string Literal136 = StringTable2.GetString(1901464457);
	public static readonly string Literal137 = StringTable2.GetString(1901464501);
	public static readonly string Literal138 = StringTable2.GetString(1901464482);
	public static readonly string Literal139 = StringTable2.GetString(1901464494);
	public static readonly string Literal140 = StringTable2.GetString(1901464410);
	public static readonly string Literal141 = StringTable2.GetString(1901549178);
	public static readonly string Literal142 = StringTable2.GetString(1901464397);
	public static readonly string Literal143 = StringTable2.GetString(1901464438);
	public static readonly string Literal144 = StringTable2.GetString(1901571167);
	public static readonly string Literal145 = StringTable2.GetString(1901502095);
	public static readonly string Literal146 = StringTable2.GetString(1901571144);
	public static readonly string Literal147 = StringTable2.GetString(1901571237);
	public static readonly string Literal148 = StringTable2.GetString(1901464418);
	public static readonly string Literal149 = StringTable2.GetString(1901558489);
	public static readonly string Literal150 = StringTable2.GetString(1901464430);
	public static readonly string Literal151 = StringTable2.GetString(1901464351);
	public static readonly string Literal152 = StringTable2.GetString(1901464332);
	public static readonly string Literal153 = StringTable2.GetString(1901464374);
	public static readonly string Literal154 = StringTable2.GetString(1901464355);
	public static readonly string Literal155 = StringTable2.GetString(1901464273);
	public static readonly string Literal156 = StringTable2.GetString(1901502422);
	public static readonly string Literal157 = StringTable2.GetString(1901464282);
	public StringTable()
	{
	}
}

/// <summary>
/// Block and output sizes are read from the layout once, in the constructor, and stay fixed for the
/// lifetime of the instance.
/// </summary>
internal sealed class BlockTransform : IBlockTransform
{
	private SegmentLayout layout;
	private readonly int blockSize;
	private readonly int outputSize;
	public BlockTransform(bool encrypt, BlindingContext context)
	{
		layout = new SegmentLayout();
		// Initialize runs before GetStartCount and GetEndCount, so the cached sizes reflect the
		// chosen direction and context.
		layout.Initialize(encrypt, context);
		blockSize = layout.GetStartCount();
		outputSize = layout.GetEndCount();
	}

	public int GetBlockSize()
	{
		return blockSize;
	}

	public int GetOutputSize()
	{
		return outputSize;
	}

	/// <summary>
	/// Runs three layout steps in sequence: wrap the input slice in a segment, resolve it, then
	/// write the result at outputOffset. Returns whatever WriteSegment returns.
	/// </summary>
	public int TransformBlock(byte[] input, int inputOffset, int inputCount, byte[] output, int outputOffset, System.Security.Cryptography.RandomNumberGenerator random)
	{
		BufferSegment segment = layout.CreateSegment(input, inputOffset, inputCount);
		BufferSegment resolved = layout.ResolveSegment(segment);
		return layout.WriteSegment(resolved, output, outputOffset);
	}
}
