/*
 * COM-visible font file that gives its full, family and style names, a float size and a readable
 * Stream. It also offers two float scaling methods, one for a width and one for a height.
 */
using System.IO;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ElementKind(ApiLevel.Full)]
internal interface IFontFile
{
	string GetFullName();

	string GetFamilyName();

	string GetStyleName();

	Stream OpenStream();

	float GetSize();

	float Scale(float width);

	float ScaleHeight(float height);
}
