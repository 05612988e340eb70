/*
 * Keeps its CSS text in a plain field, and the odd-named override reports MaskNode as its type.
 */
using System;
using System.Diagnostics;

internal sealed class CssTextNode : CssRuleBase, MaskNode, ICssRule
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string cssText;

	public override string CSSText
	{
		get
		{
			return cssText;
		}
		set
		{
			cssText = value;
		}
	}

	public override Type __n3f812deee7c3ee41e296e983()
	{
		return typeof(MaskNode);
	}
}
