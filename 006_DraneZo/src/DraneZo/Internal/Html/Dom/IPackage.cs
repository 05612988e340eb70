/*
 * COM-visible accessor for a browser core, a gei environment and a validity flag.
 */
using System.Runtime.InteropServices;

namespace DraneZo.Internal.Html.Dom
{
	[ComVisible(true)]
	[InterfaceVersion(VersionKind.V1)]
	internal interface IPackage
	{
		IBrowserInfo GetCore();
		gei GetEnvironment();
		bool IsValid();
	}
}
