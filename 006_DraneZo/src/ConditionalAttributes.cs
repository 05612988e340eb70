/*
 * COM-visible, read-only pjj properties exposed under the names requiredFeatures,
 * requiredExtensions and systemLanguage.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[lda]
[ptc]
[pmt((kar)3)]
internal interface ConditionalAttributes
{
	[odl("requiredFeatures")]
	pjj RequiredFeatures { get; }
	[odl("requiredExtensions")]
	pjj RequiredExtensions { get; }

	[odl("systemLanguage")]
	pjj SystemLanguage { get; }
}
