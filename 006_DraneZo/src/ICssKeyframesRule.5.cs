/*
 * COM-visible keyframes-rule contract named CSSKeyframesRule. It has read-only Name and CSSRules,
 * key-based delete and find, and string-based append.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using DraneZo;

[ComVisible(true)]
[Expose]
[SvgName("CSSKeyframesRule")]
[InteropTarget(InteropVersion.Level3)]
internal interface ICssKeyframesRule : IXmlText
{
    string Name { get; }

    IXmlElement CSSRules { get; }

    void DeleteRule(string key);

    void AppendRule(string rule);

    eau FindRule(string key);
}
