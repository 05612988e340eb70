using System;
using System.Runtime.CompilerServices;

/// <summary>
/// Holds an offset, either absolute or relative, parsed from option text.
/// </summary>
internal sealed class OffsetOption : Placeholder
{
    private int offset;

    private bool relative;

    [SpecialName]
    public override string GetLabel()
    {
        return StringDecoder2.GetString(1581198848);
    }

    public int GetOffset()
    {
        return offset;
    }

    public void SetOffset(int value)
    {
        offset = value;
    }

    public bool IsRelative()
    {
        return relative;
    }

    public void SetRelative(bool value)
    {
        relative = value;
    }

    public override int Parse(string value)
    {
        // Drops two leading characters and one trailing one, as in SizeOption.
        string text = value.Substring(2, value.Length - 1 - 2);
        // A '+' is read as an absolute offset and the sign character is skipped; the relative flag
        // is left unchanged.
        if (text.IndexOf('+') > -1)
        {
            offset = int.Parse(text.Substring(1));
        }
        else
        {
            offset = int.Parse(text);
            // Without '+', zero or a positive value sets relative; a negative value leaves the
            // flag unchanged.
            if (offset >= 0)
            {
                relative = true;
            }
        }

        return 0;
    }

    public override void Apply(IGraphicsContext3 context)
    {
        // Values outside ±32767 are ignored, as is an absolute zero, which would have no effect.
        if (offset >= -32767 && offset <= 32767 && (offset != 0 || relative))
        {
            context.SetRotation(PageGeometry.ScaleDividedByCount(offset, context.GetBlend().GetCount()), relative);
        }
    }

    public override string ToString()
    {
        string text = offset.ToString();
        // The sign prefix is added back only for positive absolute offsets, matching the '+' form
        // that Parse reads.
        if (!relative && offset > 0)
        {
            text = StringDecoder2.GetString(1580665414) + text;
        }

        string result = NumberFormatterBase.DefaultLabel + StringDecoder2.GetString(1581198874).Replace(StringDecoder2.GetString(1580711850), text);
        return result;
    }
}
