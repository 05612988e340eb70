/*
 * Builds one text line from segments, which are either whole strings with optional per-character
 * offsets and spacing or single characters, and attaches each one to this line as its parent.
 * Every add also offers a candidate to the line's minimum spacing, where a negative value means
 * none has been recorded, so GetMinSpacing tracks the smallest non-negative value seen. BuildText
 * joins the segments' text in order, and ToString appends that text, XML-escaped, after the base
 * description.
 */
using System;
using System.Text;

internal class IAttributeWriter2 : TextBuilderBase
{
    public void ClearSegments() {
        Segments.Clear();
    }

    /// <summary>
    /// Adds a new piece of text to this line.
    /// </summary>
    /// <param name="text">the text to add</param>
    /// <param name="y">y offset</param>
    public void AddSegment(String text, int y) {
        AddSegment(text, 0, null, null, null, y);
    }

    /// <summary>
    /// Adds a new piece of text to this line.
    /// </summary>
    /// <param name="text">the text to add</param>
    /// <param name="y">y offset</param>
    /// <param name="spacing">character spacing</param>
    public void AddSegment(String text, int y, int spacing) {
        // A negative spacing yields a null array, so the segment gets no spacing and the line's
        // minimum spacing is left unchanged.
        AddSegment(text, 0, null, FillArray(spacing, text.Length), null, y);
    }

    /// <summary>
    /// Adds a new piece of text to this line.
    /// </summary>
    /// <param name="text">the text to add</param>
    /// <param name="x">x offset</param>
    /// <param name="charX">array of relative x offsets</param>
    /// <param name="spacing">character spacing</param>
    /// <param name="decorationFlags">array of font decoration flags</param>
    /// <param name="y">y offset</param>
    public void AddSegment(String text, int x, int[] charX, int[] spacing, int[][] decorationFlags, int y)
    {
        // Computed first so that the segment is created with its own minimum; it is -1 when
        // spacing is null or has no non-negative entry.
        var m = ComputeMinSpacing(spacing);
        var seg = new TextSegment(y, m, text, charX, spacing, decorationFlags);
        seg.SetX(x);
        Accept(seg);
        seg.SetParent(this);

        UpdateMinSpacing(m);
    }

    #region -- Text Utils--

    public void AddCharacterSegment(char c, int x, bool multiByteCharSequence, int maxY, int minY) {
        var segment = new CharToken(maxY, minY, c, multiByteCharSequence);
        segment.SetX(x);
        Accept(segment);
        segment.SetParent(this);

        // For a single character, minY serves as the spacing candidate.
        UpdateMinSpacing(minY);
    }

    public virtual String BuildText() {
        var buffer = new StringBuilder();
        foreach (GraphNodeBase run in Segments) {
            // Any segment that is not a TextSegment is cast to CharToken, so a segment of another
            // type would throw InvalidCastException here.
            if (run is TextSegment) {
                buffer.Append(((TextSegment) run).GetText());
            } else {
                buffer.Append(((CharToken) run).GetSymbol());
            }
        }
        return buffer.ToString();
    }

    public override String ToString() {
        var buffer = new StringBuilder (base.ToString());
        // The output is the base text, a string-table fragment, the escaped line text, and then a
        // closing quote and brace.
        buffer.Append(StringTable5.Lookup(-843595495));
        buffer.Append(XfaTextEscaper.EscapeXml(BuildText()));
        buffer.Append('\"');
        buffer.Append('}');
        return buffer.ToString();
    }

    #endregion

    /// <summary>
    /// Updates minimum spacing.
    /// </summary>
    /// <param name="spacing">suggested minimal spacing</param>
    private void UpdateMinSpacing(int spacing) {
        // Negative candidates are ignored, and a negative current value lets the first
        // non-negative candidate win; with a current value of -1, candidates 5, 3 and 7 leave 3.
        if (spacing >= 0) {
            var minSpacing = GetMinSpacing();
            if (minSpacing < 0 || spacing < minSpacing) {
                SetMinSpacing(spacing);
            }
        }
    }

    private static int ComputeMinSpacing(int[] spacing) {
        if (spacing != null) {
            var minSpacing = int.MaxValue;
            // Example: {4, -1, 2} gives 2, while {-1, -1} gives -1 because int.MaxValue is never
            // replaced.
            for (int n = 0, len = spacing.Length; n < len; n++) {
                int ix = spacing[n];
                if (ix >= 0 && ix < minSpacing) {
                    minSpacing = ix;
                }
            }
            if (minSpacing == int.MaxValue) {
                return -1;
            } else {
                return minSpacing;
            }
        } else {
            return -1;
        }
    }

    private int[] FillArray(int value, int length) {
        // Every character gets the same spacing value, and length comes from text.Length in the
        // caller.
        if (value < 0) {
            return null;
        } else {
            var tbl = new int[length];
            for (int n = 0; n < tbl.Length; n++) {
                tbl[n] = value;
            }
            return tbl;
        }
    }
}
