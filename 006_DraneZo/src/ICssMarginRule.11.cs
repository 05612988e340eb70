/*
 * Script-facing CSS margin rule extending ICssRule with a read-only name and the rule's style
 * declaration.
 */
using System.Runtime.InteropServices;
using System.Security.Permissions;

using DraneZo;

[System.Runtime.InteropServices.ComVisible(true)]
[LegacyAttribute]
[BindingAttribute("CSSMarginRule")]
[ComponentFlags(SpecLevel.Level3)]
internal interface ICssMarginRule : ICssRule
{
    [BindingAttribute("name")]
    string Name { get; }

    [BindingAttribute("style")]
    ICssStyleDeclaration Style { get; }
}
