/*
 * Applies a rectangular clip taken from the bounding-box attribute to the model's current row.
 * When a clip-region attribute is also present, it turns clipping on with a mode chosen from that
 * value. Attributes arrive through ApplyAttribute or the setters. WriteTo emits both attributes
 * followed by the same code byte that GetKey renders as hex, and Accept does nothing until a
 * bounding box is set.
 */
using System.Drawing;

internal sealed class ClipRegionPainter : GraphicsObjectBase
{
	private NodeBinding2 clipRegion;

	private NodeBinding2 boundingBox;

	public override void Accept(IGraphicsContext3 context)
	{
		ITableModel model = (ITableModel)context;
		if (boundingBox == null)
		{
			return;
		}
		// The two branches run identical steps and differ only in whether the current row is cast
		// to ItemStateContainer or ShapeLayer.
		if (model is DocumentEditor)
		{
			ItemStateContainer row = (ItemStateContainer)model.CurrentRow();
			if (row.ReadOwner() == null)
			{
				row.Reset();
			}
			// The rectangle from the bounding box is clamped against the context's canvas before
			// it is set as the clip between BeginClip and EndClip.
			RectangleF clipRect = GraphicsObjectBase.ClampRectangle(GraphicsObjectBase.GetRectValues(boundingBox), context.GetCanvas());
			model.GetCanvas().BeginClip();
			((IGraphicsCanvas)context.GetCanvas()).SetClip(clipRect, true);
			model.GetCanvas().EndClip();
			row.Unlock();
			model.SetAutoClose(true);
			if (clipRegion != null)
			{
				int region = GraphicsObjectBase.GetIntScalar(clipRegion);
				row.ReadOwner().SetClipEnabled(true);
				// A region value of 1 selects Exclude; 0 or any other value selects Intersect.
				if (region == 1)
				{
					row.ReadOwner().SetClipMode(ClipMode.Exclude);
				}
				else
				{
					row.ReadOwner().SetClipMode(ClipMode.Intersect);
				}
			}
		}
		else
		{
			ShapeLayer layer = (ShapeLayer)model.CurrentRow();
			if (layer.ReadOwner() == null)
			{
				layer.Reset();
			}
			RectangleF layerRect = GraphicsObjectBase.ClampRectangle(GraphicsObjectBase.GetRectValues(boundingBox), context.GetCanvas());
			model.GetCanvas().BeginClip();
			((IGraphicsCanvas)context.GetCanvas()).SetClip(layerRect, true);
			model.GetCanvas().EndClip();
			layer.Unlock();
			model.SetAutoClose(true);
			if (clipRegion != null)
			{
				int layerRegion = GraphicsObjectBase.GetIntScalar(clipRegion);
				layer.ReadOwner().SetClipEnabled(true);
				if (layerRegion == 1)
				{
					layer.ReadOwner().SetClipMode(ClipMode.Exclude);
				}
				else
				{
					layer.ReadOwner().SetClipMode(ClipMode.Intersect);
				}
			}
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetKey()
	{
		return GraphicsObjectBase.ToHexString(104);
	}

	public override void WriteTo(CompactBinaryWriter writer)
	{
		GraphicsObjectBase.WriteAttribute(clipRegion, writer);
		GraphicsObjectBase.WriteAttribute(boundingBox, writer);
		writer.WriteByte(104);
	}

	protected internal override void ApplyAttribute(NodeBinding2 attribute)
	{
		// Attributes with other parameters are ignored, and a repeated parameter overwrites the
		// earlier one.
		if (attribute.GetLink() == PclParameter.ClipRegion)
		{
			clipRegion = attribute;
		}
		if (attribute.GetLink() == PclParameter.BoundingBox)
		{
			boundingBox = attribute;
		}
	}

	public NodeBinding2 GetClipRegion()
	{
		return clipRegion;
	}

	public void SetClipRegion(NodeBinding2 value)
	{
		clipRegion = value;
	}

	public NodeBinding2 GetBoundingBox()
	{
		return boundingBox;
	}

	public void SetBoundingBox(NodeBinding2 value)
	{
		boundingBox = value;
	}
}
