/*
 * COM-visible Link3 subclass exported as HTMLFieldSetElement that holds a private form reference.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[lda]
[odl("HTMLFieldSetElement")]
[pmt((kar)1)]
internal sealed class HtmlFieldSetElement : Link3
{
	private HTMLFormElement form;
}
