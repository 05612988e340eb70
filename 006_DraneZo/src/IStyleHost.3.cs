/*
 * COM-visible script contract exposing a read-only style declaration under the name style.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Dom]
[Definition]
[ComponentVersion(AttributeTarget.Level3)]
internal interface IStyleHost
{
	[ApiName("style")]
	ICssStyleDeclaration Style { get; }
}
