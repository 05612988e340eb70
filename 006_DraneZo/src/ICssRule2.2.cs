/*
 * COM-visible CSS rule contract built from getter and setter pairs for selector text, CSS text,
 * title, style and disabled state; the sheet has only a getter.
 */
using DraneZo;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;


#pragma warning disable 1591

[ComVisible(true), ComInterfaceKind(VersionLevel.Level3)]
internal interface ICssRule2
{
	string GetSelectorText();
	void SetSelectorText(string selectorText);
	string GetCssText();
	void SetCssText(string cssText);
	string GetTitle();
	void SetTitle(string title);
	CssStyleDeclaration GetStyle();
	void SetStyle(CssStyleDeclaration style);
	CssStyleSheet GetSheet();
	bool GetDisabled();
	void SetDisabled(bool disabled);
}

#pragma warning restore 1591
