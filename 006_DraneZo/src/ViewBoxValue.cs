/*
 * Holds a rectangle given by origin, width and height, plus an optional rotation. Parse reads it
 * from text, ToString writes it back, and Accept draws it through the graphics state.
 */
using System.Text;

#pragma warning disable
internal sealed class ViewBoxValue : NumberFormatterBase
{
    private float rotation;
    /// <summary>
    /// Origin, width and height all start at this same large negative value until Parse or a setter
    /// replaces them; rotation starts at 0.
    /// </summary>
    private float originX = -1.0737418e+09f;
    private float originY = -1.0737418e+09f;
    private float width = -1.0737418e+09f;
    private float height = -1.0737418e+09f;

    public ViewBoxValue()
    {
    }

    public override string GetKey()
    {
        return StringDecoder2.GetString(1581196711);
    }

    public float GetOriginX()
    {
        return originX;
    }

    public void SetOriginX(float value)
    {
        originX = value;
    }

    public float GetOriginY()
    {
        return originY;
    }

    public void SetOriginY(float value)
    {
        originY = value;
    }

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

    public float GetRotation()
    {
        return rotation;
    }

    public void SetRotation(float value)
    {
        rotation = value;
    }

    /// <summary>
    /// Text of two characters or fewer leaves every field as it was. Otherwise the first two
    /// characters are skipped and the rest is split on the decoded delimiter: the first four tokens
    /// become originX, originY, width and height in that order, and a fifth, if present, becomes
    /// rotation. A malformed number makes float.Parse throw FormatException, and the return value
    /// is always 0.
    /// </summary>
    public override int Parse(string text)
    {
        if (text.Length > 2)
        {
            Tokenizer tokenizer = new Tokenizer(text.Substring(2), StringDecoder2.GetString(1581196675));
            originX = float.Parse(tokenizer.NextToken(), NumberFormatterBase.NumberFormat);
            originY = float.Parse(tokenizer.NextToken(), NumberFormatterBase.NumberFormat);
            width = float.Parse(tokenizer.NextToken(), NumberFormatterBase.NumberFormat);
            height = float.Parse(tokenizer.NextToken(), NumberFormatterBase.NumberFormat);
            if (tokenizer.HasNext())
            {
                rotation = float.Parse(tokenizer.NextToken(), NumberFormatterBase.NumberFormat);
            }
        }
        return 0;
    }

    public override void Accept(IGraphicsContext3 graphics)
    {
        IGraphicsState4 state = graphics.GetGraphicsState();
        state.DrawRectangle(originX, originY, width, height, rotation, true);
    }

    public override string ToString()
    {
        StringBuilder builder = new StringBuilder(StringDecoder2.GetString(1581196711));
        builder.Append(FormatNumber(originX, null));
        builder.Append(',');
        builder.Append(FormatNumber(originY, null));
        builder.Append(',');
        builder.Append(FormatNumber(width, null));
        builder.Append(',');
        builder.Append(FormatNumber(height, null));
        // Rotation is written only when it is above -1; since it starts at 0, it appears unless it
        // was set to -1 or less. For example, origin 0,0, size 10 by 20 and rotation 0 give the
        // key text, then the four numbers, the rotation and a closing ';'.
        if (rotation > -1f)
        {
            builder.Append(',');
            builder.Append(FormatNumber(rotation, null));
        }
        builder.Append(';');
        return builder.ToString();
    }
}
#pragma warning restore
