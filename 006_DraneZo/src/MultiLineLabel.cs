/*
 * Holds a text element with a list of lines, an optional parallel second list, an alignment and a
 * font, and measures its bounds from the lines. The position is shifted 1.75 left on construction
 * and the measured width gets 3.5 extra, which gives a margin of 1.75 on each side. A non-empty
 * textSize set by the caller overrides the measurement.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

[Serializable]
internal sealed class MultiLineLabel : Element2
{
    private int alignment;
    private List<string> lines;
    private List<string> secondLines;
    private TextFont font = DefaultFont;
    private SizeF textSize = SizeF.Empty;

    /// <summary>
    /// This font is shared by all instances and is created once through the FontConfiguration
    /// singleton, at size 12 and with a name from StringDecoder2.
    /// </summary>
    private static readonly TextFont DefaultFont = FontConfiguration.GetInstance().CreateFormat(StringDecoder2.GetString(1580727311), 12f, FontStyle.Regular);

    public MultiLineLabel(PointF location, string text, List<string> lines, int alignment)
        : base(new PointF(location.X - 1.75f, location.Y), text)
    {
        this.lines = lines;
        this.alignment = alignment;
        // A null value marks the single-list form, so callers of GetSecondLines must handle null.
        secondLines = null;
    }

    public MultiLineLabel(PointF location, string text, List<string> lines, List<string> secondLines, int alignment = -1)
        : base(new PointF(location.X - 1.75f, location.Y), text)
    {
        // The two lists are parallel and must have the same count. Both are dereferenced here, so
        // neither may be null.
        if (lines.Count != secondLines.Count)
        {
            throw new ArgumentException(StringDecoder2.GetString(1580860414));
        }
        this.lines = lines;
        this.secondLines = secondLines;
        this.alignment = alignment;
    }

    /// <summary>
    /// This constructor leaves lines null, so SetLines must be called before GetBounds.
    /// </summary>
    public MultiLineLabel()
    {
    }

    public override void Accept(NodeVisitor8 visitor)
    {
        visitor.VisitXhb(this);
    }

    public override void Accept(ElementRenderer4 renderer)
    {
        renderer.VisitXhb(this);
    }

    /// <summary>
    /// Returns this element whatever type is asked for.
    /// </summary>
    public override Node5 GetByType(Type type)
    {
        return this;
    }

    public TextFont GetFont()
    {
        return font;
    }

    public void SetFont(TextFont value)
    {
        font = value;
    }

    public List<string> GetLines()
    {
        return lines;
    }

    public void SetLines(List<string> value)
    {
        lines = value;
    }

    public int GetAlignment()
    {
        return alignment;
    }

    public void SetAlignment(int value)
    {
        alignment = value;
    }

    public List<string> GetSecondLines()
    {
        return secondLines;
    }

    public void SetSecondLines(List<string> value)
    {
        secondLines = value;
    }

    public override RectangleF GetBounds()
    {
        // A size set by the caller takes precedence over measuring.
        if (!textSize.IsEmpty)
        {
            return new RectangleF(GetPosition(), textSize);
        }
        // Both dimensions start at font.GetSize(), so an empty list still gets a box one line
        // high.
        float width = font.GetSize();
        float height = font.GetSize();
        // The result takes the widest and the tallest single line rather than a sum. For example,
        // if GetSize returns 12 and the lines measure 40x14 and 80x14, the result is 83.5 wide and
        // 14 high.
        for (int i = 0; i < lines.Count; i++)
        {
            string line = lines[i];
            SizeF size = font.GetTextSize(line);
            if (size.Width > width)
            {
                width = size.Width;
            }
            if (size.Height > height)
            {
                height = size.Height;
            }
        }
        return new RectangleF(GetPosition(), new SizeF(width + 3.5f, height));
    }

    public SizeF GetTextSize()
    {
        return textSize;
    }

    public void SetTextSize(SizeF value)
    {
        textSize = value;
    }

    internal override void ReleaseResources()
    {
        // Skips all work once disposed is set.
        if (disposed)
        {
            return;
        }
        if (lines != null)
        {
            lines.Clear();
        }
        // Only lines and font are dropped before the base releases its own state. secondLines and
        // textSize are left unchanged.
        lines = null;
        font = null;
        base.ReleaseResources();
    }
}
