/*
 * Script-visible CSSMarginRule that extends ICssRule with a read-only name and style declaration,
 * both under lowercase binding names.
 */
using System.Runtime.InteropServices;

[Element]
[ComPolicy(CompatibilityMode.Full)]
[BindingName("CSSMarginRule")]
[ComVisible(true)]
internal interface ICssMarginRule : ICssRule
{
	[BindingName("name")]
	string Name
	{
		get;
	}

	[BindingName("style")]
	ICssStyleDeclaration2 Style
	{
		get;
	}
}
