/// <summary>
/// Extends a node tree with a call that returns its ICssRule3 rules.
/// </summary>
internal interface ICssRuleSource : INodeTree {
    ICssRule3 GetRules();
}
