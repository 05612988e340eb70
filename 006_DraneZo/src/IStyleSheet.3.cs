/// <summary>
/// Script-visible CSS style sheet that extends IStyleBase with its owner rule, its rule list, and
/// insertion and deletion of rules by index, each bound to its CSSOM name.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[BindingName("CSSStyleSheet")]
[ElementType(ElementKind.Interface)]
interface IStyleSheet : IStyleBase {
  [BindingName("ownerRule")] [ExecutionHint] ICssRule OwnerRule { get; }
  [BindingName("cssRules")] ICssRuleList CssRules { get; }

  /// <summary>
  /// InsertRule takes the rule text and a target index and returns a long.
  /// </summary>
  [BindingName("insertRule")] long InsertRule(string rule, int index);
  [BindingName("deleteRule")] void DeleteRule(int index);
}
