/// <summary>
/// Stores a number as text. Doubles are formatted by Conversions, and a non-numeric string is
/// replaced by a fixed table string. GetValue reparses the text under the given scope on every
/// call.
/// </summary>
internal sealed class LiteralValue
{
    private readonly string text;

    internal LiteralValue(double value)
    {
        text = Conversions.FormatDoubleOrBlankInvariant(value);
    }

    internal LiteralValue(string value)
    {
        if (!StreamCopier.IsNumeric(value))
        {
            text = StringTable5.Lookup(-844755877);
        }
        else
        {
            text = value;
        }
    }

    internal double GetValue(EvalScope scope)
    {
        return NumberParser2.ParseNumber(text, scope);
    }

    internal string GetText()
    {
        return text;
    }
}
