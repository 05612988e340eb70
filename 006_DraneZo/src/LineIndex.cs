/*
 * A read-only list of line ranges over a source, built from line sequences through Create.
 * FindLine maps a character offset to a line index, checking the line found by the last call
 * before it scans.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

[System.Runtime.InteropServices.ComVisible(true)]
[Config(ElementFlags.Exclude)]
sealed class LineIndex : ReadOnlyCollection<LineRange>
{
    private readonly SourceLocation _source;
    private int _lastIndex;

    private LineIndex(SourceLocation source, IList<LineRange> lines) : base(lines)
    {
        _source = source;
    }

    internal static LineIndex Create(SourceLocation source, IEnumerable<CharSequence> lines)
    {
        return new LineIndex(source, (from line in lines select LineRange.fcrs(source, line)).ToArray());
    }

	#pragma warning disable 108

	public int FindLine(int offset)
	{
		// Offsets from 0 to the source length, both ends included, are accepted; the end offset is
		// mapped to the last line.
		if (offset < 0 || offset > _source.__n8b723401846243b557eab973())
			throw new ArgumentOutOfRangeException(StringTable2.GetString2(2121830893));
		if (offset == 0)
			return 0;
		if (offset == _source.__n8b723401846243b557eab973())
			return this.Count - 1;
		// The line found last time is checked first, so many lookups in the same line skip the
		// scan.
		LineRange range = this[_lastIndex];
		if (offset >= range.fcrv() && offset < range.fcrw())
			return _lastIndex;
		int found = 0;
		for (int i = 0; i < this.Count; i++)
		{
			range = this[i];
			// Ranges are half-open: fcrv() is inside the line and fcrw() is not.
			if (offset >= range.fcrv() && offset < range.fcrw())
			{
				found = i;
				break;
			}
		}
		// If no range contains the offset, the result is 0 and that index is cached.
		_lastIndex = found;
		return _lastIndex;
	}

	#pragma warning restore 108
}
