/// <summary>
/// Every member of the rule collection does nothing, so rules are neither stored, applied nor
/// checked.
/// </summary>
internal sealed class EmptyVisitor : IRuleCollection {
    public void ApplyRules(global::System.Collections.Generic.List<ChannelBase2> channels, SheetBase sheet) {
    }

    public void AddRule(LinkTarget target) {
    }

    public void Clear() {
    }

    public void Validate() {
    }
}
