internal sealed class FreeTextIntentConverter
{
    /// <summary> Returns the PDF representation of the FreeTextIntent. </summary>
    public static string ToName(DraneZo.Annotations.FreeTextIntent intent)
    {
        switch (intent)
        {
            case DraneZo.Annotations.FreeTextIntent.Undefined:
                return StringDecoder2.GetString(1580222071);
            case DraneZo.Annotations.FreeTextIntent.FreeTextCallout:
                return StringDecoder2.GetString(1581203755);
            case DraneZo.Annotations.FreeTextIntent.FreeTextTypeWriter:
                return StringDecoder2.GetString(1581203761);
            default:
                throw new System.NotSupportedException(StringDecoder2.GetString(1581219492));
        }
    }

    /// <summary> Returns the PDF type of the FreeTextIntent. </summary>
    public static string GetName(DraneZo.Annotations.FreeTextIntent intent)
    {
        return ToName(intent);
    }

    /// <summary> Returns the FreeTextIntent enum from the type string. </summary>
    public static DraneZo.Annotations.FreeTextIntent FromName(string name)
    {
        if (name == StringDecoder2.GetString(1581203755))
        {
            return DraneZo.Annotations.FreeTextIntent.FreeTextCallout;
        }
        if (name == StringDecoder2.GetString(1581203761))
        {
            return DraneZo.Annotations.FreeTextIntent.FreeTextTypeWriter;
        }
        return DraneZo.Annotations.FreeTextIntent.Undefined;
    }
}
