/*
 * Holds a width and height given as percentages and applies them to the bounds of the current
 * graphics state, marking horizontal placement as relative. Parse fills both values from text and
 * sets IsEnabled; ToString writes them back after the same key that GetKey returns. The value
 * -32769 marks a dimension as unset.
 */
using System.Drawing;
using System.Text;

internal sealed class RelativeSize : NumberFormatterBase
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey()
    {
        return StringDecoder2.GetString(1581197311);
    }

    // Public methods

    public float GetWidth()
    {
        return width;
    }

    public void SetWidth(float value)
    {
        width = value;
    }

    public float GetHeight()
    {
        return height;
    }

    public void SetHeight(float value)
    {
        height = value;
    }

    public override int Parse(string value)
    {
        // Text of two characters or fewer changes nothing; otherwise the first two characters are
        // skipped and the rest is split into width, then height.
        if (value.Length > 2)
        {
            Tokenizer tokenizer = new Tokenizer(value.Substring(2), StringDecoder2.GetString(1581196675));
            width = float.Parse(tokenizer.NextToken(), FormatProvider);
            height = float.Parse(tokenizer.NextToken(), FormatProvider);
            IsEnabled = true;
        }
        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        RectangleF bounds = context.GetCurrentState().GetBounds();
        context.GetCurrentState().GetHorizontalSettings().SetRelative(true);
        // Without parsed values, default offsets of 0.75% of the width and 1.5% of the height are
        // set first, and any in-range width or height below overrides them.
        if (!IsEnabled)
        {
            float offsetX = 0.75f * bounds.Width / 100f;
            float offsetY = 1.5f * bounds.Height / 100f;
            context.GetCurrentState().GetVerticalSettings().SetPosition(offsetY, context.GetCurrentState().GetUnit());
            context.GetCurrentState().GetHorizontalSettings().SetOffset(offsetX);
        }
        // The range check rejects the -32769 marker; a set height of 10 with bounds 200 high gives
        // a vertical position of 20.
        if (height >= -32768f && height <= 32767f)
        {
            float offsetY = height * bounds.Height / 100f;
            context.GetCurrentState().GetVerticalSettings().SetPosition(offsetY, context.GetCurrentState().GetUnit());
        }
        if (width >= -32768f && width <= 32767f)
        {
            float offsetX = width * bounds.Width / 100f;
            context.GetCurrentState().GetHorizontalSettings().SetOffset(offsetX);
        }
    }

    public override string ToString()
    {
        StringBuilder builder = new StringBuilder(StringDecoder2.GetString(1581197311));
        if (IsEnabled)
        {
            if (width >= -32768f)
            {
                builder.Append(FormatNumber(width, null));
                builder.Append(',');
            }
            if (height >= -32768f)
            {
                builder.Append(FormatNumber(height, null));
            }
            // Removes the comma left behind when width is set but height isn't.
            if (builder[^1] == ',')
            {
                builder.Remove(builder.Length - 1, 1);
            }
        }
        builder.Append(';');
        return builder.ToString();
    }

    // Private data

    private float width = -32769f;
    private float height = -32769f;
}
