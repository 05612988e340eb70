/*
 * COM-visible parser that turns an IStateHolder into an aajq.
 */
using System.Runtime.InteropServices;
using System.Security.Permissions;

[ComVisible(true)]
[InterfaceVersion((VersionKind)1)]
interface ITokenParser
{
	aajq Parse(IStateHolder p0);
}
