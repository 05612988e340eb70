/*
 * Script-facing CSS @media rule that exposes its media list and nested rules, and inserts or
 * deletes rules by index.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[BindingName("CSSMediaRule")]
[Attribute2((IAttributeValue2)3)]
internal interface ICssMediaRule : ICssRule
{
    [BindingName("media")]
    IStringList2 Media
    {
        get;
    }

    [BindingName("cssRules")]
    ICssRuleList CssRules
    {
        get;
    }

    /// <summary>
    /// Under the CSSOM, insertRule returns the index at which the new rule was inserted.
    /// </summary>
    [BindingName("insertRule")]
    long InsertRule(string rule, long index);

    [BindingName("deleteRule")]
    void DeleteRule(long index);
}
