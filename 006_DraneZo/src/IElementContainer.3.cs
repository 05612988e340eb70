/*
 * Script-visible container that exposes its elements as a single mqy property.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComPolicy(CompatibilityMode.Script)]
internal interface IElementContainer
{
	mqy Elements { get; }
}
