/*
 * Script-visible style sheet view with a type, a settable disabled flag, an owner node, a title, a
 * media list, a URL and a Next link.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComType(ExposureLevel.All)]
internal interface IStyleSheetRule
{
	string Type { get; }

	bool Disabled { get; set; }

	ChildNode OwnerNode { get; }

	IStyleSheetRule Next();

	string GetUrl();

	string Title { get; }

	IStringList Media { get; }
}
