/*
 * COM-visible script contract for a stylesheet rule, exposed under its ApiName names, giving a
 * short type code, settable rule text, the owning sheet and the parent rule.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Dom]
[ApiName("CSSRule")]
[ComponentVersion(AttributeTarget.Level3)]
internal interface ICSSRule
{
	[ApiName("type")]
	short Type { get; }

	[ApiName("cssText")]
	string CssText { get; set; }

	[ApiName("parentStyleSheet")]
	ICssStyleSheet ParentStyleSheet { get; }

	[ApiName("parentRule")]
	ICSSRule ParentRule { get; }
}
