/*
 * Collects IScalable items and, on Commit, applies them to a CompositeNode4 in one of two modes
 * set by the most recent Configure call. In opacity mode every item is scaled into a new
 * StyledElement3, which is then added to the node as one child. In path mode each item is scaled
 * directly against the node with the stored path. Rollback only empties the list.
 */
using System.Collections.Generic;

internal sealed class ShapeGroup3 : ITransaction
{
	private System.Collections.Generic.List<IScalable> graphics = new System.Collections.Generic.List<IScalable>();

	private CompositeNode4 graphicsObj;
	private GraphicsPath2 path;

	private float opacityFloat;
	/// <summary>
	/// Each Configure overwrites this flag, while the field used only by the other mode keeps its
	/// old value.
	/// </summary>
	private bool opacityFlag;

	public ShapeGroup3()
	{
	}
	public void Configure(CompositeNode4 _Graphics, float _Opacity)
	{
		this.opacityFlag = true;
		this.graphicsObj = _Graphics;
		this.opacityFloat = _Opacity;
	}

	public void Configure(CompositeNode4 _Graphics, GraphicsPath2 _Path)
	{
		this.opacityFlag = false;
		this.graphicsObj = _Graphics;
		this.path = _Path;
	}
	/// <summary>
	/// Applies the collected items to the target node.
	/// </summary>
	public void Commit()
	{
		if (this.opacityFlag)
		{
			StyledElement3 group = new StyledElement3();
			for (int i = 0; i < this.graphics.Count; i++)
			{
				this.graphics[i].Scale(group, this.opacityFloat);
			}
			// The group is added only after every item has been scaled into it.
			this.graphicsObj.AddChild(group);
		}
		else
		{
			for (int i = 0; i < this.graphics.Count; i++)
			{
				this.graphics[i].Scale(this.graphicsObj, this.path);
			}
		}
	}

	public void InsertItem(IScalable _Op, int _I)
	{
		// List.Insert throws ArgumentOutOfRangeException unless the index is from 0 to Count.
		graphics.Insert(_I, _Op);
	}
	public void AddItem(IScalable _Op)
	{
		graphics.Add(_Op);
	}
	/// <summary>
	/// Clears the collected items.
	/// </summary>
	public void Rollback()
	{
		if (this.graphics != null)
		{
			this.graphics.Clear();
		}
	}
}
