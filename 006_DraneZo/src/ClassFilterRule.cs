using System;
using System.Linq;
using System.Text;

internal sealed class ClassFilterRule : StyleRuleCollector, IDescriptorProvider
{
    public ClassFilterRule()
    : base(StringDecoder2.GetString(1580487544), StringDecoder2.GetString(1580487539))
    {
        SetTitle(StringDecoder2.GetString(1580487440));
        SetTags(new string[] { StringDecoder2.GetString(1580487599) });
    }

    /// <summary>
    /// A declaration without the property passes; one that has it passes only when its text lacks
    /// the tag string also given to SetTags.
    /// </summary>
    protected override bool __nf8dfeaff9666a8b03d978542(ICssStyleDeclaration declaration)
    {
        if (declaration.GetPropertyCssValue(StringDecoder2.GetString(1580487587)) == null)
        {
            return true;
        }

        return !declaration.GetPropertyCssValue(StringDecoder2.GetString(1580487587)).CSSText.Contains(StringDecoder2.GetString(1580487599));
    }
}
