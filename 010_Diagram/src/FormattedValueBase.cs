/*
 * Base for eight-byte records that pair an index into the drawing's string collection with a row
 * and a column. Subclasses supply the template, and FormatText fills {0} with the indexed string
 * and {1} with the resolver's text at that row and column.
 */
using System;
using System.Collections.Specialized;
using System.Text;

internal abstract class FormattedValueBase : RecordBase
{
	private ShapeTextResolver resolver;
	private StringCollection strings;
	private int row;
	private int column;
	private int stringIndex;

	protected abstract string FormatTemplate();

	public FormattedValueBase(byte[] data, int offset, ShapeTextResolver resolver) : base(8)
	{
		this.resolver = resolver;
		// Byte layout read here: a 16-bit string index at offset+1, the row at offset+5 and the
		// column at offset+6.
		strings = resolver.GetDrawing().wag().ers();
		row = data[offset + 5];
		column = data[offset + 6];
		stringIndex = BinaryConverter.ReadInt16(data, offset + 1);
	}

	public FormattedValueBase(int row, int column, int stringIndex, ShapeTextResolver resolver, StringCollection strings) : base(8)
	{
		this.resolver = resolver;
		this.strings = strings;
		this.row = row;
		this.column = column;
		this.stringIndex = stringIndex;
	}

	public override string FormatText(params string[] args)
	{
		string arg = GetIndexedString();
		string text = resolver.LookupText(row, column);
		return string.Format(FormatTemplate(), arg, text);
	}

	public override byte[] SerializeBytes()
	{
		byte[] array = new byte[GetLength()];
		array[0] = 114;
		// The index is written as four bytes at positions 1 to 4, in BitConverter's platform byte
		// order. Row and column are truncated to single bytes.
		Array.Copy(BitConverter.GetBytes(stringIndex), 0, array, 1, 4);
		array[5] = (byte)row;
		array[6] = (byte)column;
		array[7] = 192;
		return array;
	}

	protected ShapeTextResolver GetDocument()
	{
		return resolver;
	}

	protected int GetRowIndex()
	{
		return row;
	}

	protected int GetColumnIndex()
	{
		return column;
	}

	protected int GetStringIndex()
	{
		return stringIndex;
	}

	private string GetIndexedString()
	{
		string empty = string.Empty;
		// An index at or beyond the collection's count yields an empty string instead of throwing.
		if (stringIndex < strings.Count)
		{
			empty = strings[stringIndex];
		}
		return empty;
	}
}
