/*
 * COM-visible holder exposing a read-only style sheet node.
 */
using System.Runtime.InteropServices;
using System.Security.Permissions;

[ComVisible(true)]
[InterfaceVersion((VersionKind)3)]
interface ISheetHolder
{
	IStyleSheetNode Sheet { get; }
}
