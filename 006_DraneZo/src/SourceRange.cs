/*
 * Holds an immutable pair of IntRange4 bounds with an optional label, plus the rules for building,
 * comparing, formatting and parsing such a pair. Create, WithBounds and the parser all go through
 * IsValid, while the constructor and WithLabel do not check the bounds. TryParseCore reads text of
 * the form '[' start ')' with an optional ':' label after it, then builds the range only if the
 * bounds pass IsValid.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;

internal partial struct SourceRange : IEquatable<SourceRange>
{
	public readonly IntRange4 Start;
	public readonly IntRange4 End;
	public readonly string Label;

	internal SourceRange(IntRange4 start, IntRange4 end, string label)
	{
		this.Start = start;
		this.End = end;
		this.Label = label;
	}

	/// <summary>
	/// Represents an empty code point range. An empty code range
	/// can not be converted to string representation and can be used
	/// to control if the range is explicitly specified.
	/// </summary>
	public static readonly SourceRange Empty = new SourceRange(new IntRange4(0, 0), new IntRange4(0, 0));

	/// <summary>
	/// A default start is allowed only with a default end, and a default end only with a default
	/// start. Otherwise end must not be less than start. Two default bounds are valid.
	/// </summary>
	private static bool IsValid(IntRange4 start, IntRange4 end, bool throwIfInvalid)
	{
		if (start == default(IntRange4) && end != default(IntRange4))
		{
			if (throwIfInvalid)
				throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1579577122), start, null);
			return false;
		}
		if (end == default(IntRange4) ? start != default(IntRange4) : end < start)
		{
			if (throwIfInvalid)
				throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1579577143), end, null);
			return false;
		}
		return true;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static SourceRange Create(
		IntRange4 start,
		IntRange4 end,
		string label)
	{
		// The boolean result is ignored because an invalid pair throws here.
		IsValid(start, end, true);
		return new SourceRange(start, end, label);
	}

	public SourceRange WithBounds(IntRange4 start, IntRange4 end) => Create(start, end, this.Label);

	/// <summary>
	/// Validation is skipped because the bounds are copied from this already-built instance.
	/// </summary>
	public SourceRange WithLabel(string label) => new SourceRange(this.Start, this.End, label);

	/// <summary>
	/// Labels compare ordinally, and a null label matches only another null label.
	/// </summary>
	public override bool Equals(object obj) => obj is SourceRange range && this.IsSameAs(range);

	public bool IsSameAs(SourceRange other)
	{
		return this.Start.Equals(other.Start) && this.End.Equals(other.End) && string.Equals(this.Label, other.Label, StringComparison.Ordinal);
	}

	bool IEquatable<SourceRange>.Equals(SourceRange other) => this.IsSameAs(other);

	public static bool operator ==(SourceRange left, SourceRange right) => left.IsSameAs(right);

	public static bool operator !=(SourceRange left, SourceRange right) => !left.IsSameAs(right);

	/// <summary>
	/// Start and End are each multiplied by 397 and XORed together, and a null label adds 0.
	/// </summary>
	public override int GetHashCode()
	{
		int num1 = this.Start.GetHashCode() * 397;
		int num2 = this.End.GetHashCode() * 397;
		int num3 = num1 ^ num2;
		int num4;
		if (this.Label != null)
			num4 = this.Label.GetHashCode();
		else
			num4 = 0;
		return num3 ^ num4;
	}

	/// <summary>
	/// Picks one of four formats according to which components of Start and End are equal, so
	/// repeated parts are printed once. A label is appended after a separator.
	/// </summary>
	public override string ToString()
	{
		string str;
		if (this.Start.Start != this.End.Start)
			str = this.Start.End != this.End.End ? string.Format(CultureInfo.InvariantCulture, StringDecoder2.GetString(1579577303), this.Start.Start, this.Start.End, this.End.Start, this.End.End) : string.Format(CultureInfo.InvariantCulture, StringDecoder2.GetString(1579577288), this.Start.Start, this.End.Start, this.Start.End);
		else
			str = this.Start.End != this.End.End ? string.Format(CultureInfo.InvariantCulture, StringDecoder2.GetString(1579577230), this.Start.Start, this.Start.End, this.End.End) : string.Format(CultureInfo.InvariantCulture, StringDecoder2.GetString(1579577342), this.Start.Start, this.Start.End);
		return this.Label == null ? str : str + StringDecoder2.GetString(1580445852) + this.Label;
	}

	private static bool TryParseCore(
		StringSegment text,
		bool throwIfInvalid,
		out SourceRange range)
	{
		range = default(SourceRange);
		// close becomes the length of the text up to and including ')'. Under 5 characters is too
		// short for any valid form.
		if (text.GetLength() == 0 || text[0] != '[')
			return false;
		int close = text.IndexOf(')');
		if (close < 0)
			return false;
		close = close + 1;
		if (close < 5)
			return false;
		StringSegment label = text.bzgy(close);
		if (label.GetLength() > 0 && label[0] != ':')
			return false;
		// close - 2 is the number of characters between '[' and ')'.
		text = text.bzgy(1, close - 2);
		int startLine;
		StringSegment rest;
		if (!StringHelper.dpoe(text, out startLine, out rest))
			return false;
		text = rest;
		int startColumn;
		int endLine = 0;
		int endColumn = 0;
		bool hasEnd = true;
		// A leading ".." means no start column was given, so startColumn is set to -1 until the
		// end part supplies one.
		if (text.GetLength() >= 5 && text[0] == '.' && text[1] == '.')
		{
			startColumn = -1;
		}
		else
		{
			if (text.GetLength() < 2 || text[0] != ',')
				return false;
			text = text.bzgy(1);
			if (!StringHelper.dpoe(text, out startColumn, out rest))
				return false;
			text = rest;
			// With nothing after the start column, the range is a single point and end equals
			// start.
			if (text.GetLength() == 0)
			{
				endLine = startLine;
				endColumn = startColumn;
				hasEnd = false;
			}
			else if (text.GetLength() < 3 || text[0] != '.' || text[1] != '.')
				return false;
		}
		if (hasEnd)
		{
			text = text.bzgy(2);
			int value;
			if (!StringHelper.dpoe(text, out value, out rest))
				return false;
			text = rest;
			// A single number after ".." is an end column on the start line. For "1,2..5" this
			// gives start (1,2) and end (1,5). It is rejected when the start column was also
			// omitted.
			if (text.GetLength() == 0)
			{
				if (startColumn < 0)
					return false;
				endLine = startLine;
				endColumn = value;
			}
			else
			{
				if (text.GetLength() < 2 || text[0] != ',')
					return false;
				endLine = value;
				text = text.bzgy(1);
				bool failed = !StringHelper.dpoe(text, out endColumn, out rest);
				text = rest;
				if (failed || text.GetLength() > 0)
					return false;
				// For "3..4,7" the omitted start column takes the end column, which gives start
				// (3,7) and end (4,7).
				if (startColumn < 0)
					startColumn = endColumn;
			}
		}
		if (label.GetLength() > 0)
		{
			// The ':' is dropped and whitespace is trimmed. A label that is blank after trimming
			// fails the parse.
			label = SequenceExtensions.TrimWhitespace(label.bzgy(1));
			if (label.GetLength() == 0)
				return false;
		}
		IntRange4 start = new IntRange4(startLine, startColumn);
		IntRange4 end = new IntRange4(endLine, endColumn);
		// TryParse passes false here, so invalid bounds give a false result instead of an
		// exception.
		if (!IsValid(start, end, throwIfInvalid))
			return false;
		range = new SourceRange(start, end, label.GetLength() > 0 ? label.ToString() : null);
		return true;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool TryParse(StringSegment text, out SourceRange range) => TryParseCore(text, false, out range);

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool TryParse(string s, out SourceRange range) => TryParse(StringSlices.djvm(s), out range);

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static SourceRange Parse(string s) => Parse(StringSlices.djvm(s));

	[EditorBrowsable(EditorBrowsableState.Never)]
	public void Deconstruct(out IntRange4 start, out IntRange4 end)
	{
		start = this.Start;
		end = this.End;
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public void Deconstruct(out IntRange4 start, out IntRange4 end, out string label)
	{
		start = this.Start;
		end = this.End;
		label = this.Label;
	}
}
