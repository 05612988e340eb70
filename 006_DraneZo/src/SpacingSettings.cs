/*
 * Holds X and Y values that are parsed from text, applied to a writer's filter state, and written
 * back out as text. Both start at -32770, outside every range the class checks, so they count as
 * unset. ApplyTo applies a value only when it lies strictly between -32769 and 32768. ToString
 * writes a value only when it is at least -32769. Content of two characters or fewer sets
 * IsDefault instead, and ApplyTo then resets filter values before applying any offsets.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;

internal sealed class SpacingSettings : SpacingBase
{
    /// <summary>
    /// Set by ParseValue for content of two characters or fewer. ApplyTo then applies dkm.bben, 1
    /// and 0 to the filter before the offset steps.
    /// </summary>
    public bool IsDefault;

    /// <summary>
    /// Only designates which whole value should bew used for X
    /// </summary>
    private float offsetX = -32770f;

    /// <summary>
    /// Only designates which whole value should bew used for Y
    /// </summary>
    private float offsetY = -32770f;

    public SpacingSettings() : base()
    {
    }

    [SpecialName]
    public override string __nd29980f5d03a6b32adadedb7()
    {
        return ResourceStrings.gjzz(1336400984);
    }

    public float GetOffsetX()
    {
        return offsetX;
    }

    public void SetOffsetX(float value)
    {
        offsetX = value;
    }

    public float GetOffsetY()
    {
        return offsetY;
    }

    public void SetOffsetY(float value)
    {
        offsetY = value;
    }

    /// <summary>
    /// Skips the first two characters and reads X, then Y, through parser.eyue, using the format
    /// provider SpacingBase.aqsn. Text that float.Parse rejects throws FormatException. The return
    /// value is always 0.
    /// </summary>
    public override int ParseValue(string content)
    {
        if (content.Length > 2)
        {
            ValueParser parser = new ValueParser(content.Substring(2), ResourceStrings.gjzz(1336400961));
            offsetX = float.Parse(parser.eyue(), (IFormatProvider)SpacingBase.aqsn);
            offsetY = float.Parse(parser.eyue(), (IFormatProvider)SpacingBase.aqsn);
        }
        else
        {
            IsDefault = true;
        }
        return 0;
    }

    public override void ApplyTo(IStreamWriter writer)
    {
        // Runs on every call, before the IsDefault branch.
        writer.GetFilter().__n8912023d7136ce371762cccf().__n966281459e2b4d8af06292b1(false);

        if (IsDefault)
        {
            writer.GetFilter().__n4253809b6c509ba3d5e9b2e6().__nc3150bfa450637f0e58a37cf(dkm.bben, writer.GetFilter().__n3b163d5f63a5d106c8a18aee());
            writer.GetFilter().__n8912023d7136ce371762cccf().__n18d0cdb36daec332c432dbfc(1f);
            writer.GetFilter().__n8912023d7136ce371762cccf().__nd639522eed0ad5f41100a0d1(0f);
        }

        // Y is applied before X, and each is converted through yhk.gaui first. An unset value of
        // -32770 fails this check and is skipped.
        if (offsetY > -32769f && offsetY < 32768f)
        {
            float components = yhk.gaui(offsetY);
            writer.GetFilter().__n4253809b6c509ba3d5e9b2e6().__nc3150bfa450637f0e58a37cf(components, writer.GetFilter().__n3b163d5f63a5d106c8a18aee());
        }

        if (offsetX > -32769f && offsetX < 32768f)
        {
            float components = yhk.gaui(offsetX);
            writer.GetFilter().__n8912023d7136ce371762cccf().__nd639522eed0ad5f41100a0d1(components);
        }
    }
    public override string ToString()
    {
        StringBuilder result = new StringBuilder(ResourceStrings.gjzz(1336400984));
        // For example, X of 1.5 with Y unset gives the prefix, then "1.5,". The trailing comma is
        // then removed, giving the prefix plus "1.5;".
        if (offsetX >= -32769f)
        {
            result.Append(offsetX.ToString(System.Globalization.CultureInfo.InvariantCulture));
            result.Append(',');
        }

        if (offsetY >= -32769f)
        {
            result.Append(offsetY.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        // A comma is left only when X was written and Y was not.
        if (result[result.Length - 1] == ',')
        {
            result.Remove(result.Length - 1, 1);
        }

        result.Append(';');
        return result.ToString();
    }
}
