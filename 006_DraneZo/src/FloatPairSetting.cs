/*
 * Holds two floats read from a setting string, applies them to a graphics context as centimetre
 * values converted to points, and writes them back as text. The value -32770 marks a value as
 * unset. Accept applies only values strictly between -32769 and 32768, while ToString writes every
 * value at or above -32769. A string of two characters or fewer sets isDefault instead, which
 * makes Accept apply FontDefaults.DefaultSize and the values 1 and 0 before any stored value.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

internal sealed class FloatPairSetting : NumberFormatterBase
{
    public bool isDefault;

    float firstValue = -32770f;

    float secondValue = -32770f;

    /// <summary>
    /// Initializes a new instance of the <see cref="FloatPairSetting"/> class.
    /// </summary>
    public FloatPairSetting()
    {
    }

    public override string GetKey()
    {
        return ":typeposition";
    }

    public float GetFirstValue() { return firstValue; }

    public void SetFirstValue(float value) { firstValue = value; }

    public float GetSecondValue() { return secondValue; }

    public void SetSecondValue(float value) { secondValue = value; }

    /// <summary>
    /// Skips the first two characters, splits the rest with Tokenizer using ":_", and parses the
    /// first two tokens with bbsu; float.Parse throws on a token that is not a number. Returns 0
    /// whenever it does not throw.
    /// </summary>
    public override int __nffe9dc188f2578eaab895e81(string value)
    {
        if (value.Length > 2)
        {
            Tokenizer tokens = new Tokenizer(value.Substring(2), ":_");

            firstValue = float.Parse(tokens.NextToken(), bbsu);

            secondValue = float.Parse(tokens.NextToken(), bbsu);
        }
        else
        {
            isDefault = true;
        }

        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        context.__na319ac8a7cbbde6d27a2be11().__na74058b613066ed28ab87a6f().__n6348f0a48c23f47af4057ed2(false);

        if (isDefault)
        {
            context.__na319ac8a7cbbde6d27a2be11().__nfa38831c39edd25d70aa7a63().__n558b0e24f448f70aaf247a7d(FontDefaults.DefaultSize, context.__na319ac8a7cbbde6d27a2be11().__n3ec001b5e00c3876c04fddfa());
            context.__na319ac8a7cbbde6d27a2be11().__na74058b613066ed28ab87a6f().__n85a7c7d88394f9e32d6f46f2(1);
            context.__na319ac8a7cbbde6d27a2be11().__na74058b613066ed28ab87a6f().__nd6ec5ebd420f8e1afeb07288(0);
        }

        // The second value is applied before the first, and each is converted by
        // PageGeometry.CentimetersToPoints.
        if (secondValue > -32769f && secondValue < 32768f)
        {
            float x = PageGeometry.CentimetersToPoints(secondValue);

            context.__na319ac8a7cbbde6d27a2be11().__nfa38831c39edd25d70aa7a63().__n558b0e24f448f70aaf247a7d(x, context.__na319ac8a7cbbde6d27a2be11().__n3ec001b5e00c3876c04fddfa());
        }
        if (firstValue > -32769f && firstValue < 32768f)
        {
            float y = PageGeometry.CentimetersToPoints(firstValue);

            context.__na319ac8a7cbbde6d27a2be11().__na74058b613066ed28ab87a6f().__nd6ec5ebd420f8e1afeb07288(y);
        }
    }

    public override string ToString()
    {
        StringBuilder builder = new StringBuilder(":typeposition");

        if (firstValue >= -32769f)
        {
            builder.Append(firstValue.ToString(CultureInfo.InvariantCulture));
            builder.Append(',');
        }

        if (secondValue >= -32769f)
        {
            builder.Append(secondValue.ToString(CultureInfo.InvariantCulture));
        }

        // Drops the comma left when only the first value was written, so first 1.5 with second
        // unset gives ":typeposition1.5;".
        if (builder[builder.Length - 1] == ',')
        {
            builder.Remove(builder.Length - 1, 1);
        }

        builder.Append(';');
        return builder.ToString();
    }
}
