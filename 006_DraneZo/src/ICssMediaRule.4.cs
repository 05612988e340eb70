/// <summary>
/// Script-visible CSS media rule. BindingName maps its members to the DOM names media, cssRules,
/// insertRule and deleteRule, and rule positions are long indexes.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Element]
[BindingName("CSSMediaRule")]
[ComPolicy(CompatibilityMode.Extended)]
internal interface ICssMediaRule : ICssRule {
  [BindingName("media")]
  IStringCollection Media { get; }
  [BindingName("cssRules")]
  CSSRuleList CssRules { get; }
  [BindingName("insertRule")]
  long InsertRule(string rule, long index);
  [BindingName("deleteRule")]
  void DeleteRule(long index);
}
