/*
 * COM-visible sealed subclass of qqh that keeps one private zlk field named elements.
 */
using System.Runtime.InteropServices;

[osf]
[qua("HTMLFieldSetElement")]
[qgm((lff)1)]
[ComVisible(true)]
internal sealed class HTMLFieldSetElement : qqh
{
	private zlk elements;
}
