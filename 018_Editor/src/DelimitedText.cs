/// <summary>
/// Text element storing a quote kind and completeness flag; ToString surrounds the text with the
/// quote kind cast to char.
/// </summary>
internal sealed class DelimitedText : ElementRuleBase {
    private readonly QuoteKind quote;

    private readonly bool isComplete;

    internal DelimitedText(DocumentContext context, bool complete, string text, QuoteKind quoteKind) : base(context, text) {
        isComplete = complete;
        quote = quoteKind;
    }

    public override string ToString() {
        return string.Concat(((char)quote).ToString(), GetText(), ((char)quote).ToString());
    }
}
