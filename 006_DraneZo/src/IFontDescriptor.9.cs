/*
 * COM-visible font description giving family name, stretch, style name, a ushort weight and an
 * italic flag.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComponentFlags(SpecLevel.Level1)]
internal interface IFontDescriptor
{
	string GetFontFamily();

	FontStretchValue GetStretch();

	string GetFontStyleName();

	ushort GetWeight();

	bool IsItalic();
}
