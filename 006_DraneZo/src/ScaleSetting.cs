/*
 * A scale setting with X and Y factors that start at 1. Parse reads both factors from text,
 * ToString writes them after a looked-up prefix, and Apply scales the render state's cursor.
 */
using System.Runtime.CompilerServices;
using System.Text;

internal sealed class ScaleSetting : ValueBase3
{
    private float scaleY;

    private float scaleX;

    public ScaleSetting()
    {
        this.scaleX = 1.0f;
        this.scaleY = 1.0f;
    }

    [SpecialName]
    public override string GetPrefix()
    {
        return StringTable5.Lookup(-844203911);
    }

    public float GetScaleX()
    {
        return this.scaleX;
    }

    public void SetScaleX(float value)
    {
        this.scaleX = value;
    }

    public float GetScaleY()
    {
        return this.scaleY;
    }

    public void SetScaleY(float value)
    {
        this.scaleY = value;
    }

    public override int Parse(string text)
    {
        // Text of two characters or fewer is ignored, leaving earlier factors and HasValue as they
        // were. Longer text loses its first two characters before splitting.
        if (text.Length > 2)
        {
            Tokenizer tokenizer = new Tokenizer(text.Substring(2), StringTable5.Lookup(-844202225));
            // float.Parse throws FormatException if a token is not a number under NumberFormat.
            this.scaleX = float.Parse(tokenizer.NextToken(), ValueBase3.NumberFormat);
            this.scaleY = float.Parse(tokenizer.NextToken(), ValueBase3.NumberFormat);
            this.HasValue = true;
        }
        return 0;
    }

    public override void Apply(RenderContext2 context)
    {
        context.GetState().GetCursor().Scale(this.scaleX, this.scaleY);
    }

    public override string ToString()
    {
        StringBuilder stringBuilder = new StringBuilder(StringTable5.Lookup(-844203911));
        // Without a parsed value, only the prefix and ';' are written.
        if (this.HasValue)
        {
            stringBuilder.Append(FormatValue(this.scaleX, null));
            stringBuilder.Append(',');
            stringBuilder.Append(FormatValue(this.scaleY, null));
        }
        stringBuilder.Append(';');
        return stringBuilder.ToString();
    }
}
