/*
 * Script-visible element with read-only viewBox and preserveAspectRatio properties bound under
 * those names.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ElementAttribute]
[Dispatch]
[ComPolicy(CompatibilityMode.Both)]
internal interface ISvgElement
{
	[BindingName("viewBox")]
	kbn ViewBox { get; }

	[BindingName("preserveAspectRatio")]
	yts PreserveAspectRatio { get; }
}
