/// <summary>
/// Formats a value node as its ValueAsString text, ignoring the options.
/// </summary>
internal sealed class ValueStringFormatter : FormatterBase<ValueNode4> {
    public override string Format(ValueNode4 node, xjs options)
    {
        return node.ValueAsString;
    }
}
