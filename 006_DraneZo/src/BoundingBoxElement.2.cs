/*
 * Element that keeps its bounding-box attribute, fills that box as a rectangle when drawn, and
 * writes it back out. The writer is then called with 152, the same value GetName passes to
 * tuq.fgvp.
 */
using Aspose.Pcl.Creader.Attr;
using System.Drawing;

internal sealed class BoundingBoxElement : tuq
{
	private tsy boundingBox;

	public override void DrawContent(IGraphicsState3 state)
	{
		// With no bounding box read, nothing is drawn.
		if (boundingBox != null)
		{
			float[] pts = tuq.fgwb(boundingBox);
			RectangleF rc = tuq.fgwg(pts, state.GetPathState());
			((IPathRenderer)(object)state.GetPathState()).FillRect(rc, false);
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetName()
	{
		return tuq.fgvp(152);
	}

	public override void __n102ec957cba1eabacb4417b0(izx writer)
	{
		tuq.fgvq(boundingBox, writer);
		writer.coml(152);
	}

	protected internal override void ReadAttribute(tsy attribute)
	{
		// Other attributes are ignored, and a later BoundingBox attribute replaces an earlier one.
		if (attribute.fgkl() == AttrName.BoundingBox)
		{
			boundingBox = attribute;
		}
	}

	public tsy GetBoundingBox()
	{
		return boundingBox;
	}

	public void SetBoundingBox(tsy value)
	{
		boundingBox = value;
	}
}
