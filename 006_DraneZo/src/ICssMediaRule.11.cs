/*
 * Exposes a CSS media rule with its media list and nested rules. Each member carries the CSSOM
 * name given in its attribute.
 */
using System.Runtime.InteropServices;

[ScriptableAttribute]
[SvgElementAttribute("CSSMediaRule")]
[ComVisible(true)]
[ElementKindAttribute(ApiLevel.Level3)]
internal interface ICssMediaRule : ICssRule
{
    [SvgElementAttribute("media")]
    IStringList Media { get; }
    [SvgElementAttribute("cssRules")]
    ie CssRules { get; }
    /// <summary>
    /// InsertRule takes the rule text and a long index and returns a long. DeleteRule removes the
    /// rule at an index.
    /// </summary>
    [SvgElementAttribute("insertRule")]
    long InsertRule(string ruleString, long index);
    [SvgElementAttribute("deleteRule")]
    void DeleteRule(long index);
}
