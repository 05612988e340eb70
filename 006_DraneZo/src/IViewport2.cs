/*
 * A disposable, COM-visible viewport whose float bounds and float zoom can each be read and set.
 */
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[RemoteAccess(AccessFlags.All)]
internal interface IViewport2 : ISegmentHolder, IBinaryStore, ITypedResource, System.IDisposable
{
	RectangleF GetBounds();

	void SetBounds(RectangleF p0);

	float GetZoom();

	void SetZoom(float p0);
}
