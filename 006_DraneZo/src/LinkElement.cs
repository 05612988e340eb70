/*
 * COM-visible interface exposing a read-only dbs property under the name href.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[lda]
[ptc]
[pmt((kar)3)]
internal interface LinkElement
{
	[odl("href")]
	dbs Href { get; }
}
