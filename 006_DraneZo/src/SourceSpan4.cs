/*
 * Records a span from start to end within an owner element, together with an offset and a cursor
 * value, so the span can be compared, turned into a key and later pushed back into the owner. What
 * it does depends on the owner's runtime type. Text areas supply their content and receive the
 * cursor plus an offset-relative range, buttons supply a single glyph, and several other element
 * kinds receive only the cursor.
 */
using System.Text;

internal sealed class SourceSpan4
{
    private readonly Context owner;

    private int offset;

    private int start;

    private int end;

    private int cursor;

    /// <summary>
    /// Parameters map in order to owner, offset, start, end and cursor; start and end are absolute,
    /// and offset is subtracted from them only in ApplyCursor.
    /// </summary>
    internal SourceSpan4(Context elemFont, int num, int start, int end, int line)
    {
        owner = elemFont;
        offset = num;
        this.start = start;
        this.end = end;
        cursor = line;
    }

    internal Context GetOwner()
    {
        SourceSpan4 span = this;
        return span.owner;
    }

    private int GetOffset()
    {
        SourceSpan4 span = this;
        return span.offset;
    }

    internal int GetStart()
    {
        SourceSpan4 span = this;
        return span.start;
    }

    internal int GetEnd()
    {
        SourceSpan4 span = this;
        return span.end;
    }

    private int GetCursor()
    {
        SourceSpan4 span = this;
        return span.cursor;
    }

    internal void SetCursor(int value)
    {
        cursor = value;
    }

    public int Length()
    {
        SourceSpan4 span = this;
        return span.end - span.start;
    }

    /// <summary>
    /// Returns the owner's whole text, not just the span; owners that are neither text areas nor
    /// buttons give null.
    /// </summary>
    public string GetText()
    {
        if (owner is TextAreaElement)
        {
            return ((TextAreaElement)owner).GetContent().ToString();
        }

        if (owner is ButtonElement)
        {
            return new string(new[] { ((ButtonElement)owner).GetGlyph() });
        }

        return null;
    }

    /// <summary>
    /// Text areas get the range shifted by offset: start 10, end 15 and offset 4 pass 6 and 11.
    /// Owners of any unlisted type are left untouched.
    /// </summary>
    public void ApplyCursor()
    {
        SourceSpan4 span = this;
        if (span.owner is TextAreaElement)
        {
            SourceSpan4 span2 = this;
            ((TextAreaElement)span2.owner).SetCursorRange(cursor, start - offset, end - offset);
        }
        else if (owner is ButtonElement)
        {
            ((ButtonElement)owner).SetCursor(cursor);
        }
        else if (owner is ContainerElement)
        {
            ((ContainerElement)owner).SetCursor(cursor);
        }
        else if (owner is ShapeSource)
        {
            ((ShapeSource)owner).SetCursor(cursor);
        }
        else if (owner is MarkupElement)
        {
            ((MarkupElement)owner).SetCursor(cursor);
        }
    }

    /// <summary>
    /// Equality uses only owner, start and end, so spans that differ just in offset or cursor are
    /// equal; GetHashCode mixes the same three values to stay consistent with it.
    /// </summary>
    public override bool Equals(object other)
    {
        if (other is SourceSpan4)
        {
            SourceSpan4 span = (SourceSpan4)other;
            if (span.GetOwner() != owner)
            {
                return false;
            }

            if (span.GetStart() != start)
            {
                return false;
            }

            if (span.GetEnd() != end)
            {
                return false;
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// With a null owner, start 3 and end 7: 0^3 plus 0 gives 3, then (3^7) plus 3&lt;&lt;11 gives
    /// 4 + 6144 = 6148.
    /// </summary>
    public override int GetHashCode()
    {
        int num = ((owner != null) ? owner.GetHashCode() : 0);
        num = (num ^ start) + (num << 19);
        num = (num ^ end) + (num << 11);
        return num;
    }

    /// <summary>
    /// The first character tags the owner type, and the first matching test wins, so unknown types
    /// get '?'. Start, end, offset and cursor follow, separated by looked-up strings. Unlike
    /// Equals, the key includes offset and cursor.
    /// </summary>
    public string ToKey()
    {
        StringBuilder stringBuilder = new StringBuilder();
        char c;
        if (owner is TextAreaElement)
        {
            c = 'T';
        }
        else if (owner is ButtonElement)
        {
            c = 'C';
        }
        else if (owner is BidiEmbeddingSpan)
        {
            c = 'B';
        }
        else if (owner is ContainerElement)
        {
            c = '#';
        }
        else if (owner is ShapeSource)
        {
            c = 'G';
        }
        else if (owner is MarkupElement)
        {
            c = 'L';
        }
        else
        {
            c = '?';
        }

        stringBuilder.Append(c);
        stringBuilder.Append(StringTable5.Lookup(-844752421));
        stringBuilder.Append(start);
        stringBuilder.Append(StringTable5.Lookup(-844753871));
        stringBuilder.Append(end);
        stringBuilder.Append(StringTable5.Lookup(-845037907));
        stringBuilder.Append(offset);
        stringBuilder.Append(StringTable5.Lookup(-843595179));
        stringBuilder.Append(cursor);
        stringBuilder.Append(StringTable5.Lookup(-844758521));
        return stringBuilder.ToString();
    }
}
