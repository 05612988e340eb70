/// <summary>
/// Computes a rule's value from its name: starting from a fixed key, it swaps in fixed strings for
/// two names and, for a third, reads an attribute from the target's context.
/// </summary>
internal sealed class StringMatchRule : ModelBase {
    public StringMatchRule(string ruleName, ReportElement element) {
        name = ruleName;
        target = element;
        isActive = true;
        key = StringDecoder2.GetString(1580633946);
        isActive = true;
    }
    public override void __nf63639a1497252807e5ada94(ReportElement element) {
    }
    public override void Compute() {
        value = key;
        // These checks have no else, so a later match overrides an earlier one.
        if (name == StringDecoder2.GetString(1580633946)) {
            value = StringDecoder2.GetString(1580633946);
        }
        if (name == StringDecoder2.GetString(1580633967)) {
            value = StringDecoder2.GetString(1580633967);
        }
        if (name.Equals(StringDecoder2.GetString(1580722336))) {
            value = MarkupLoader.GetAttributeValue(target.context, StringDecoder2.GetString(1580633952));
        }
    }
}
