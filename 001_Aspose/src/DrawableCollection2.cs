/*
 * Holds ShapeOptions2 items for an owner object and draws them in insertion order; when the owner
 * is a ChartTitle whose plot area is not visible, each item is marked invisible before it is
 * drawn.
 */
using System.Collections;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

internal sealed class DrawableCollection2 : CollectionBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private object owner;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[IndexerName("Item")]
	public ShapeOptions2 this[int index] => (ShapeOptions2)base.InnerList[index];

	internal DrawableCollection2(object owner)
	{
		this.owner = owner;
	}

	public int AddItem(ShapeOptions2 item)
	{
		base.InnerList.Add(item);
		return base.InnerList.Count - 1;
	}

	public ShapeOptions2 CreateItem(ShapeKind kind)
	{
		ShapeOptions2 item = new ShapeOptions2(kind);
		base.InnerList.Add(item);
		return item;
	}

	public void DrawItems(RenderContext context)
	{
		ChartTitle title = null;
		if (owner is ChartTitle)
		{
			title = (ChartTitle)owner;
		}
		foreach (ShapeOptions2 item in base.InnerList)
		{
			if (title != null && !title.GetPlotArea().GetArea().IsVisible())
			{
				item.Visible = false;
			}
			// Each item draws between a save and a restore of the graphics state, so transforms or
			// clips it sets do not carry over to the next item.
			GraphicsState gSave = context.Save();
			item.Draw(context, false);
			context.RestoreState(gSave);
		}
	}
}
