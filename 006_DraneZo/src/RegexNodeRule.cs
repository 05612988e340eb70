/// <summary>
/// Decides whether a rewrite skips a node. Anything other than ElementKind36 continues. An element
/// is skipped when the skipped flag is set, when gnlf reports no children, or when its first child
/// is a text node matching a string-table regular expression. Every other element continues.
/// </summary>
internal sealed class RegexNodeRule : ElementRewriteBase {
    private bool skipped;

    internal bool IsSkipped() {
        return skipped;
    }
    internal void SetSkipped(bool a) {
        skipped = a;
    }
    public override RewriteResult Validate(Node3 a) {
        ElementKind36 element = a as ElementKind36;
        if (element == null) {
            return RewriteResult.Continue;
        }
        if (IsSkipped() || Node3.ChildIterator.gnlf(element).Length == 0) {
            return RewriteResult.Skip;
        }
        TextNode6 text = element.FirstChild as TextNode6;
        if (text != null && System.Text.RegularExpressions.Regex.Matches(text.NodeValue, StringTable5.Lookup(-845112412)).Count > 0) {
            return RewriteResult.Skip;
        }
        return RewriteResult.Continue;
    }
}
