/*
 * Holds an optional bounding-box attribute and, when one is set, clips the graphics context's
 * canvas to that rectangle after clamping it to the canvas. It serializes as that attribute
 * followed by the byte 153, the same value its key is built from.
 */
using System.Drawing;
using System.Runtime.CompilerServices;

internal sealed class BoundingBoxTool : GraphicsObjectBase
{
	private NodeBinding2 boundingBox;

	public override void Accept(IGraphicsContext3 A_0)
	{
		if (boundingBox != null)
		{
			RectangleF A_ = GraphicsObjectBase.ClampRectangle(GraphicsObjectBase.GetRectValues(boundingBox), A_0.GetCanvas());
			((IGraphicsCanvas)(object)A_0.GetCanvas()).SetClip(A_, true);
		}
	}

	[SpecialName]
	public override string GetKey()
	{
		return GraphicsObjectBase.ToHexString(153);
	}

	public override void WriteTo(CompactBinaryWriter A_0)
	{
		GraphicsObjectBase.WriteAttribute(boundingBox, A_0);
		A_0.WriteByte(153);
	}

	protected internal override void ApplyAttribute(NodeBinding2 A_0)
	{
		// Attributes with any other link are ignored, and any box stored earlier is kept.
		if (A_0.GetLink() == PclParameter.BoundingBox)
		{
			boundingBox = A_0;
		}
	}

	public NodeBinding2 GetBoundingBox()
	{
		return boundingBox;
	}

	public void SetBoundingBox(NodeBinding2 A_0)
	{
		boundingBox = A_0;
	}
}
