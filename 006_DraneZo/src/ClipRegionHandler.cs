/*
 * Graphics-stream operator 98 that turns the current path into a clip region and then commits the
 * current row or layer. ApplyAttribute captures a clip-region attribute, and that attribute
 * switches Accept into clipping: the path is closed, and the row's owner is marked clipped and
 * given a fill rule taken from the attribute's integer value. Without the attribute, Accept only
 * applies the row and clears the pending clip. WriteTo emits the attribute before the opcode byte.
 */
using System.Runtime.CompilerServices;

internal sealed class ClipRegionHandler : GraphicsObjectBase
{
	/// <summary>
	/// Set by ApplyAttribute or SetClipRegion; while it is null, Accept skips all clipping work.
	/// </summary>
	private NodeBinding2 clipRegion;

	public override void Accept(IGraphicsContext3 context)
	{
		ITableModel model = (ITableModel)context;
		// Editors keep their current row as an ItemStateContainer and other models as a
		// ShapeLayer; both branches run the same steps.
		if (model is DocumentEditor)
		{
			ItemStateContainer row = (ItemStateContainer)model.CurrentRow();
			if (this.clipRegion != null)
			{
				model.SetAutoClose(true);
				row.Reset();
				if (model.GetGraphicsState().HasPendingPath())
				{
					model.GetGraphicsState().ClosePath();
				}
				// An already applied row with no items gets its owner cleared instead of an empty
				// clip.
				if (row.IsApplied() && row.ReadItems().Count == 0)
				{
					row.SetOwner(null);
				}
				else
				{
					row.Unlock();
					if (row.ReadItems().Count > 0)
					{
						row.Refresh();
					}
					int num = GraphicsObjectBase.GetIntScalar(this.clipRegion);
					row.ReadOwner().SetClipped(true);
					// Only 1 selects NonZero; 0, 2 or any other value falls through to EvenOdd.
					if (num == 1)
					{
						row.ReadOwner().SetClipMode(ClipMode.NonZero);
					}
					else
					{
						row.ReadOwner().SetClipMode(ClipMode.EvenOdd);
					}
				}
			}
			// Runs with or without a clip region, and the pending clip is cleared afterwards in
			// both cases.
			row.Apply();
			model.GetGraphicsState().SetPendingClip(null);
			// Returning here keeps the ShapeLayer cast below from running on an editor's row.
			return;
		}
		ShapeLayer layer = (ShapeLayer)model.CurrentRow();
		if (this.clipRegion != null)
		{
			model.SetAutoClose(true);
			layer.Reset();
			if (model.GetGraphicsState().HasPendingPath())
			{
				model.GetGraphicsState().ClosePath();
			}
			if (layer.IsApplied() && layer.ReadItems().Count == 0)
			{
				layer.SetOwner(null);
			}
			else
			{
				layer.Unlock();
				if (layer.ReadItems().Count > 0)
				{
					layer.Refresh();
				}
				int num2 = GraphicsObjectBase.GetIntScalar(this.clipRegion);
				layer.ReadOwner().SetClipped(true);
				if (num2 == 1)
				{
					layer.ReadOwner().SetClipMode(ClipMode.NonZero);
				}
				else
				{
					layer.ReadOwner().SetClipMode(ClipMode.EvenOdd);
				}
			}
		}
		layer.Apply();
		model.GetGraphicsState().SetPendingClip(null);
	}

	[SpecialName]
	public override string GetKey()
	{
		return GraphicsObjectBase.ToHexString(98);
	}

	public override void WriteTo(CompactBinaryWriter writer)
	{
		GraphicsObjectBase.WriteAttribute(this.clipRegion, writer);
		writer.WriteByte(98);
	}

	protected internal override void ApplyAttribute(NodeBinding2 attribute)
	{
		if (attribute.GetLink() == PclParameter.ClipRegion)
		{
			this.clipRegion = attribute;
		}
	}

	public NodeBinding2 GetClipRegion()
	{
		return this.clipRegion;
	}

	public void SetClipRegion(NodeBinding2 value)
	{
		this.clipRegion = value;
	}
}
