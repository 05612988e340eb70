/*
 * COM-visible metadata giving a title, description and tag, a 16-bit unsigned version and a
 * visibility flag.
 */
using System.Runtime.InteropServices;

[global::System.Runtime.InteropServices.ComVisible(true)]
[ElementKind((ApiLevel)1)]
internal interface IMetadataSource
{
string GetTitle();

bwf GetTag();

string GetDescription();

ushort GetVersion();

bool IsVisible();
}
