/*
 * Declares a single COM-visible Resolve call that maps a wkx key to ykn.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Binding(DomVersion.Level1)]
internal interface IResolverFactory
{
	ykn Resolve(wkx key);
}
