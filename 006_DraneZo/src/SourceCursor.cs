/*
 * Holds the mutable state of one position in a source. That state is the BitmapFontReader itself,
 * a label, text, a TextPlacement, a flag, start and end indexes, a marker character and an enabled
 * switch, each with a plain getter and setter. Three further getters read their values live from
 * the reader instead of storing them. Nothing is validated, so callers may set and read fields in
 * any order.
 */
using System.Diagnostics;

internal sealed class SourceCursor
{
	/// <summary>
	/// Every field is hidden from debugger variable windows by DebuggerBrowsable Never.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private BitmapFontReader source;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string label;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string text;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private TextPlacement tableStyle;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool flag;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int startIndex;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int endIndex;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private char marker;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool enabled;

	internal BitmapFontReader GetSource()
	{
		return source;
	}

	internal void SetSource(BitmapFontReader value)
	{
		source = value;
	}

	/// <summary>
	/// These read through GetSource on every call, so the values follow the reader instead of being
	/// copied. SetSource must have been given a non-null reader first, or a NullReferenceException
	/// is thrown.
	/// </summary>
	internal int GetSourceStart()
	{
		return GetSource().GetRate();
	}

	internal int GetSourceEnd()
	{
		return GetSource().GetRawRate();
	}

	internal int GetSourceLength()
	{
		return GetSource().GetLevelCount();
	}

	internal string GetLabel()
	{
		return label;
	}

	internal void SetLabel(string value)
	{
		label = value;
	}

	internal string GetText()
	{
		return text;
	}

	internal void SetText(string value)
	{
		text = value;
	}

	internal TextPlacement GetTableStyle()
	{
		return tableStyle;
	}

	internal void SetTableStyle(TextPlacement value)
	{
		tableStyle = value;
	}

	internal bool GetFlag()
	{
		return flag;
	}

	internal void SetFlag(bool value)
	{
		flag = value;
	}

	internal int GetStartIndex()
	{
		return startIndex;
	}

	internal void SetStartIndex(int value)
	{
		startIndex = value;
	}

	internal int GetEndIndex()
	{
		return endIndex;
	}

	internal void SetEndIndex(int value)
	{
		endIndex = value;
	}

	internal char GetMarker()
	{
		return marker;
	}

	internal void SetMarker(char value)
	{
		marker = value;
	}

	internal bool IsEnabled()
	{
		return enabled;
	}

	internal void SetEnabled(bool value)
	{
		enabled = value;
	}
}
