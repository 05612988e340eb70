/// <summary>
/// Builds one StringTable3 from all seven constructor arguments, then answers each GetText call by
/// returning that table's gjhl result for the given index.
/// </summary>
internal sealed class TextLookup
{
    private StringTable3 table;

    public TextLookup(string text1, int number1, int number2, int number3, string text2, string text3, string text4)
    {
        table = new StringTable3(text1, number1, number2, number3, text2, text3, text4);
    }

    public string GetText(int index)
    {
        string text = table.gjhl(index);
        return text;
    }
}
