/// <summary>
/// Turns a colour string such as "#rgb" or "#rrggbb", or an eight-character form, into a number by
/// parsing the remaining hex digits with a "0x" prefix.
/// </summary>
internal sealed class ShorthandColorParser : ArgumentDispatcher
{
    public static ShorthandColorParser Instance;

    public override double CallOneDouble(double number, object Inputs)
    {
        // When Inputs is the StringOps.ahgf value, the number argument becomes the text instead.
        string text = ((Inputs == StringOps.ahgf) ? StringOps.ahhb((object)number) : StringOps.ahhb(Inputs));
        if (StringFunctions.CharAt(text, 0) == "#")
        {
            text = StringFunctions.SubstringOptional(text, 1, default(OptionalValue<int>));
        }
        if (text.Length == 8)
        {
            // An eight-character value keeps only its last six characters.
            text = StringFunctions.SubstringOptional(text, 2, default(OptionalValue<int>));
        }
        if (text.Length == 3)
        {
            string first = StringFunctions.CharAt(text, 0);
            string second = StringFunctions.CharAt(text, 1);
            string third = StringFunctions.CharAt(text, 2);
            // Each of the three characters goes through ahhf twice, in order, which is the same
            // call that adds the "0x" prefix below.
            text = StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(first, first), second), second), third), third);
        }
        return TextEscaper.ParseInteger(StringOps.ahhf("0x", text)).dhul;
    }
}
