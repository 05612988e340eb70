/// <summary>
/// Stores a text and outputs it in two forms: GetTextName puts a decoded prefix before it, and
/// WriteMarkup writes a decoded opening string, the text and a closing brace.
/// </summary>
internal sealed class TextNode7 : TextElementBase {
    private readonly string text;

    internal TextNode7(string value) {
        text = value;
    }

    internal string GetText() {
        string result = text;
        return result;
    }

    internal override string GetTextName() {
        string result = StringDecoder2.GetString(1580711850) + text;
        return result;
    }

    internal override void WriteMarkup(OutputWriter writer, bool flag) {
        writer.AppendText(StringDecoder2.GetString(1579588208)).AppendText(text).AppendChar('}');
    }
}
