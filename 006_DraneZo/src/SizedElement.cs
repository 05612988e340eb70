/*
 * Serves as an element base whose extent is the context extent plus margin and offset. It applies
 * itself to a render target by merging its context and inflating by the negated margin and offset,
 * then refreshing.
 */
using System.Collections;
using System.Drawing.Drawing2D;

internal abstract class SizedElement : BindingContext
{
	public ElementOwner owner;
	public LayoutContext context;
	public ArrayList children;
	public string label;
	public int offset;
	public int margin;

	public virtual int ComputeExtent()
	{
		// For example, an extent of 100 with margin 5 and offset 2 gives 107.
		return context.GetExtent() + margin + offset;
	}

	public virtual int GetBaseValue()
	{
		return context.GetBaseValue();
	}

	public virtual void SetChildren(ArrayList list)
	{
		children = list;
	}

	public virtual void SetSpacing(int i)
	{
		context.SetSpacing(i);
	}

	public virtual void ApplyTo(RenderContext3 target)
	{
		// Unlike ComputeExtent, ApplyTo allows a null context and skips the merge.
		if (context != null) 
		{
			target.Merge(context);
		}
		if (margin != 0) 
		{
			target.Inflate(-margin);
		}
		if (offset != 0) 
		{
			target.Inflate(-offset);
		}

		Refresh();
	}
}
