/*
 * Script-visible object that exposes its style sheet through a read-only Sheet property.
 */
using System.Runtime.InteropServices;
using System.Security.Permissions;

[ComVisible(true)]
[Config(ElementFlags.Html | ElementFlags.Svg)]
internal interface ISheetProvider
{
	aaqj Sheet { get; }
}
