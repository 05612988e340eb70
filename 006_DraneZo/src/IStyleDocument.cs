/*
 * COM-visible document exposing a style sheet, a root rule and a read-only flag.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComponentFlags(SpecLevel.Level1)]
internal interface IStyleDocument
{
	IStringPair GetStyleSheet();

	IFontDescriptor GetRootRule();

	bool IsReadOnly();
}
