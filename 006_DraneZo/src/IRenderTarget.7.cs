/*
 * COM-visible target that turns an ISegmentList of segments into an ajw result.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComVersionAttribute(ComVersion.Version1)]
internal interface IRenderTarget
{
	ajw Target(ISegmentList segments);
}
