/*
 * A CSS rule bound as CSSCharsetRule, with an encoding property that can be read and written.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[LegacyAttribute]
[BindingAttribute("CSSCharsetRule")]
[ComponentFlags(SpecLevel.Level3)]
internal interface ICharsetRule : ICssRule
{
    [BindingAttribute("encoding")]
    string Encoding
    {
        get;
        set;
    }
}
