/*
 * COM-visible abstract base whose subclasses decide whether Matches holds for an IPaintBindings.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[pmt((kar)3)]
internal abstract class AttributeBase
{
	public abstract bool Matches(IPaintBindings p0);
}
