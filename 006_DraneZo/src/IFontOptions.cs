/*
 * COM-visible font settings: the family name, the character set and an enabled flag.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComVersionAttribute(ComVersion.Version1)]
internal interface IFontOptions
{
	IQualifiedName2 GetFontFamily();
	ICharset GetCharset();
	bool IsEnabled();
}
