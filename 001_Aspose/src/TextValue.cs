/// <summary>
/// Wraps a Locator to serve it as writable content, opening it by delegating to the locator.
/// Instances come from a string spec or from the static factories. FromObject maps null to null,
/// returns an existing TextValue unchanged and wraps anything else through Locator.baas. WrapText
/// and WrapTextAlternate differ only in using Locator.baas or Locator.baat.
/// </summary>
internal sealed class TextValue : WritableContent
{
    private readonly Locator locator;

    private TextValue(Locator url)
    {
        locator = url;
    }

    public TextValue(string spec)
        : this(new Locator(spec))
    {
    }

    public static TextValue FromObject(object srg)
    {
        if (srg == null)
        {
            return null;
        }

        if (srg is TextValue result)
        {
            return result;
        }

        return new TextValue(Locator.baas(srg));
    }

    public static TextValue WrapText(CellRangeExpression length, bool value)
    {
        return new TextValue(Locator.baas(length, value));
    }

    public static TextValue WrapTextAlternate(CellRangeExpression length, bool value)
    {
        return new TextValue(Locator.baat(length, value));
    }

    public Locator GetInner()
    {
        return locator;
    }

    public override BinaryObject Open()
    {
        return locator.Open();
    }
}
