/*
 * Exposes a CSS style sheet to script: its owner rule, its rule list, and inserting or deleting
 * rules by index.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Legacy]
[Binding("CSSStyleSheet")]
[ComponentFlags(SpecLevel.Level3)]
internal interface ICssStyleSheet : IMediaElement
{
    [Binding("ownerRule")]
    [NodeResult]
    ICssRule ownerRule { get; }
    [Binding("cssRules")]
    ICssRuleList cssRules { get; }
    /// <summary>
    /// insertRule returns a long, while deleteRule takes an int index.
    /// </summary>
    [Binding("insertRule")]
    long insertRule(string rule, int index);
    [Binding("deleteRule")]
    void deleteRule(int index);
}
