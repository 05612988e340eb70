using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

[ComVisible(true)]
[DomInterface]
[DomName("CSSRule")]
[Exposure(ExposureLevel.All)]
internal interface ICssRule
{
	[DomName("type")]
	short Type
	{
		get;
	}

	/// <summary>
	/// cssText is the only settable member; every other member is read-only here.
	/// </summary>
	[DomName("cssText")]
	string CssText
	{
		get;
		set;
	}

	[DomName("parentStyleSheet")]
	IStyleSheet2 ParentStyleSheet
	{
		get;
	}

	[DomName("parentRule")]
	ICssRule ParentRule
	{
		get;
	}
}
