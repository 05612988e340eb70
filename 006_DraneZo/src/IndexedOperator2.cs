/// <summary>
/// Holds a preset index parsed from text and applies it to a context's shadow. Parse sets 0 for
/// three-character text and otherwise reads the characters between the first two and the last; for
/// example, five-character text parses Substring(2, 2). It always returns 0. Accept ignores indexes
/// outside 0 to 5, and ToString puts the index into a decoded template.
/// </summary>
internal sealed class IndexedOperator2 : NumberFormatterBase {
    private int index;

    /// <inheritdoc />
    public override string GetKey() {
        return StringDecoder2.GetString(1581198019);
    }

    public int GetIndex() {
        return index;
    }

    public void SetIndex(int index) {
        this.index = index;
    }

    /// <inheritdoc />
    public override int Parse(string text) {
        if (text.Length == 3) {
            index = 0;
        } else {
            index = int.Parse(text.Substring(2, text.Length - 1 - 2));
        }
        return 0;
    }

    /// <inheritdoc />
    public override void Accept(IGraphicsContext3 context) {
        if (index < 0 || index > 5) {
            return;
        }
        context.GetShadow().SetPreset(index);
    }

    /// <inheritdoc />
    public override string ToString() {
        string prefix = NumberFormatterBase.DefaultLabel;
        string template = StringDecoder2.GetString(1581198037);
        string placeholder = StringDecoder2.GetString(1580711850);
        return string.Concat(prefix, template.Replace(placeholder, index.ToString()));
    }
}
