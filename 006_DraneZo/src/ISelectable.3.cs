/*
 * Disposable palette and resource holder with a settable selection path builder and a settable
 * PointF anchor.
 */
using System.Drawing;

internal interface ISelectable : IPalette, IResourceHolder, ISessionScope, System.IDisposable
{
	IPathBuilder2 GetSelection();

	void SetSelection(IPathBuilder2 selection);

	PointF GetAnchor();

	void SetAnchor(PointF anchor);
}
