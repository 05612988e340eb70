using System;
using System.Globalization;
using System.Text;

/// <summary>
/// Holds an optional anchor, a uniform value and an x and y offset, and converts them to and from
/// comma-separated text. A uniform of −1 means unset, and offsets smaller than 0.005 in size are
/// left out of the text. Parse reverses BuildText: missing or empty fields fall back to −1, 0 and
/// 0.
/// </summary>
internal sealed class PositionSpec
{
    private FormattedNumber anchor;

    /// <summary>
    /// Stays −1 in every constructor that takes no uniform argument, which BuildText treats as
    /// unset.
    /// </summary>
    private float uniform = -1f;

    private float offsetX;

    private float offsetY;

    public PositionSpec(FormattedNumber anchor, float uniform, float offsetX, float offsetY)
        : this(anchor, uniform)
    {
        this.offsetX = offsetX;
        this.offsetY = offsetY;
    }

    public PositionSpec(float uniform, float offsetX, float offsetY)
        : this(uniform)
    {
        this.offsetX = offsetX;
        this.offsetY = offsetY;
    }

    public PositionSpec(float offsetX, float offsetY)
    {
        this.offsetX = offsetX;
        this.offsetY = offsetY;
    }

    public PositionSpec(float uniform)
    {
        this.uniform = uniform;
    }

    public PositionSpec(FormattedNumber anchor, float uniform)
        : this(uniform)
    {
        this.anchor = anchor;
    }

    public PositionSpec(FormattedNumber anchor)
    {
        this.anchor = anchor;
    }

    public FormattedNumber GetAnchor()
    {
        return anchor;
    }

    public float GetUniform()
    {
        return uniform;
    }

    public float GetOffsetX()
    {
        return offsetX;
    }

    public float GetOffsetY()
    {
        return offsetY;
    }

    public override string ToString()
    {
        return BuildText().ToString();
    }

    internal StringBuilder BuildText()
    {
        // Offsets below 0.005 in absolute value count as zero and are not written.
        bool flag = offsetX >= 0.005 || offsetX <= -0.005;
        bool flag2 = offsetY >= 0.005 || offsetY <= -0.005;
        StringBuilder stringBuilder = new StringBuilder();
        if (anchor != null)
        {
            stringBuilder.Append(anchor);
        }

        // The first comma also stands in for an unset uniform when offsets follow. Anchor A with
        // only offsetY 2 writes A, three commas, then the formatted 2, which Parse reads back
        // unchanged.
        if (!uniform.Equals(-1f) | flag | flag2)
        {
            stringBuilder.Append(',');
        }

        if (uniform > -1f)
        {
            stringBuilder.Append(FormatNumber(uniform));
        }

        if (flag | flag2)
        {
            stringBuilder.Append(',');
        }

        if (flag)
        {
            stringBuilder.Append(FormatNumber(offsetX));
        }

        if (flag2)
        {
            // offsetY always carries its own leading comma, so an omitted offsetX still leaves its
            // empty slot.
            stringBuilder.Append(',').Append(FormatNumber(offsetY));
        }

        return stringBuilder;
    }

    private static string FormatNumber(float value)
    {
        double num = value;
        string str = num.ToString(StringTable5.Lookup(-844748302), CultureInfo.InvariantCulture);
        // A formatted result equal to one looked-up string is swapped for another; any other
        // result is returned unchanged.
        if (!str.Equals(StringTable5.Lookup(-844207876)))
        {
            return str;
        }

        return StringTable5.Lookup(-844755877);
    }

    public PositionSpec CopyDetached()
    {
        // Clones the anchor so the copy does not share it; a null anchor stays null.
        return new PositionSpec(anchor?.Clone(), uniform, offsetX, offsetY);
    }

    internal static PositionSpec Parse(string text)
    {
        string[] array = text.Split(',');
        // Only empty input yields null. ",3" still reaches FormattedNumber.Parse with an empty
        // first field.
        if (string.IsNullOrEmpty(array[0]) && array.Length == 1)
        {
            return null;
        }

        FormattedNumber parsedAnchor = FormattedNumber.Parse(array[0]);
        float num = -1f;
        float num2 = 0f;
        float num3 = 0f;
        // Fields after the fourth are ignored.
        if (array.Length > 1)
        {
            if (!string.IsNullOrEmpty(array[1]))
            {
                num = XpsParsingHelpers.ParseSingle(array[1]);
            }

            if (array.Length > 2 && !string.IsNullOrEmpty(array[2]))
            {
                num2 = XpsParsingHelpers.ParseSingle(array[2]);
            }

            if (array.Length > 3 && !string.IsNullOrEmpty(array[3]))
            {
                num3 = XpsParsingHelpers.ParseSingle(array[3]);
            }
        }

        return new PositionSpec(parsedAnchor, num, num2, num3);
    }
}
