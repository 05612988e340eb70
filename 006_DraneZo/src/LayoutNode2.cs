/*
 * Base for layout nodes that hold a spacing vector, a LayoutBox7 and a parent RenderOptions6, with
 * virtual hooks that default to nothing, false or null. Its list operations split an item list
 * into runs whose operands share the same ancestor one level deeper. Each run goes to that
 * ancestor's IListOperations, recursively. Operand parents are then wrapped in NestedNode(this,
 * ...) through Resolve, which attaches the items under this node. GetLabel and ApplyStyle instead
 * forward to the parent of the given node's next node.
 */
using System.Collections.Generic;

internal abstract class LayoutNode2 : CachedNodeSource, IListOperations, ILayoutNode2, Argument2
{
	protected IntVector3 spacing;

	private LayoutBox7 layout;

	protected RenderOptions6 parentContext;

	protected LayoutNode2(TreeNodeBase owner)
		: base(owner)
	{
		spacing = IntVector3.Empty;
	}

	public void SetSource(IQueue<ILayoutNode2> source)
	{
		Queue = source;
	}

	protected virtual IntVector3 GetStyle(bool first, bool last)
	{
		return IntVector3.Empty;
	}

	/// <summary>
	/// Reports whatever the parent reports, or 0 when there is no parent; nothing is added per
	/// level.
	/// </summary>
	public override int GetLevel()
	{
		ILayoutNode2 parent = GetParent();
		if (parent != null)
		{
			return parent.GetLevel();
		}
		return 0;
	}

	protected virtual bool CanCollapse(bool value)
	{
		return false;
	}

	protected virtual bool CanExpand(bool value)
	{
		return false;
	}

	protected virtual DualSurfaceState GetLeadingNode()
	{
		return null;
	}

	protected virtual DualSurfaceState GetTrailingNode()
	{
		return null;
	}

	protected LayoutBox7 GetLayout()
	{
		return layout;
	}

	protected void SetLayout(LayoutBox7 value)
	{
		layout = value;
	}

	protected virtual void OnStateChanged(bool first, bool last)
	{
	}

	protected void SetParentContext(RenderOptions6 value)
	{
		parentContext = value;
	}

	protected RenderOptions6 GetParentContext()
	{
		return parentContext;
	}

	/// <summary>
	/// The width starts at Y, moves by factor*ZMinusY for a positive factor or by factor*YMinusX
	/// for a negative one, and is truncated. With Y=5, ZMinusY 4 and YMinusX 3, factor 0.5 gives 7
	/// and factor -0.5 gives 5+(int)(-1.5) = 4. A zero result attaches nothing.
	/// </summary>
	protected void AdjustSpacing(LayoutBox7 box, IntVector3 vector, double factor)
	{
		if (vector != null)
		{
			int width = vector.GetY();
			if (factor > 0.0)
			{
				width += (int)(vector.ZMinusY() * factor);
			}
			else if (factor < 0.0)
			{
				width += (int)(vector.YMinusX() * factor);
			}
			if (width != 0)
			{
				StructNode node = new StructNode();
				node.SetWidth(width);
				int order = box.GetOrder();
				// A negative order is not copied to the new node.
				if (order >= 0)
				{
					node.SetOrder(order);
				}
				box.OnAttached(node);
			}
		}
	}

	public List<IGraphicsState2> CopyItems(List<IGraphicsState2> items)
	{
		return CopyItems(items, 0);
	}

	/// <summary>
	/// Only the item that Previous returns from a cursor created at items.Count decides the owner
	/// one level deeper. Without such an owner the list comes back untouched. Otherwise that owner
	/// processes the list first, and then each item not owned by this node at the current depth has
	/// its parent wrapped in a NestedNode pointing at this node.
	/// </summary>
	public List<IGraphicsState2> CopyItems(List<IGraphicsState2> items, int depth)
	{
		IQueue<IGraphicsState2> cursor = new ListCursor3<IGraphicsState2>(items, items.Count);
		OperandBase operand = (OperandBase)cursor.Previous();
		int nextDepth = depth + 1;
		NodeBase6 parent = operand.GetParentNode();
		IListOperations owner = null;
		if (parent != null)
		{
			owner = (IListOperations)parent.GetAncestor(nextDepth);
		}
		if (owner == null)
		{
			return items;
		}
		items = owner.CopyItems(items, nextDepth);
		cursor = new ListCursor3<IGraphicsState2>(items);
		while (cursor.MoveNext())
		{
			operand = (OperandBase)cursor.Next();
			parent = operand.GetParentNode();
			owner = null;
			if (parent != null)
			{
				owner = (IListOperations)parent.GetAncestor(depth);
			}
			if (owner != this)
			{
				operand.SetParentNode(Resolve(new NestedNode(this, operand.GetParentNode())));
			}
		}
		return items;
	}

	/// <summary>
	/// Forwards to the next node's parent, which must implement IListOperations or the cast throws.
	/// </summary>
	public string GetLabel(NodeBase6 node)
	{
		NodeBase6 next = node.GetNext();
		return ((IListOperations)next.GetParent()).GetLabel(next);
	}

	public void ApplyStyle(NodeBase6 node, OffsetCursor cursor)
	{
		NodeBase6 next = node.GetNext();
		((IListOperations)next.GetParent()).ApplyStyle(next, cursor);
	}

	public bool UpdateItems(List<IGraphicsState2> items)
	{
		return UpdateItems(items, 0);
	}

	/// <summary>
	/// Consecutive items with the same ancestor at depth+1 form a run. At each boundary, or at the
	/// end, the run goes to its owner's UpdateItems. When this node is the current or the new
	/// owner, only the tracked owner switches.
	/// </summary>
	public bool UpdateItems(List<IGraphicsState2> items, int depth)
	{
		IQueue<IGraphicsState2> cursor = new ListCursor3<IGraphicsState2>(items);
		depth++;
		IListOperations current = null;
		int start = 0;
		bool changed = false;
		while (cursor.MoveNext())
		{
			NodeBase6 parent = ((OperandBase)cursor.Next()).GetParentNode();
			IListOperations owner;
			if (parent == null)
			{
				owner = null;
			}
			else
			{
				owner = (IListOperations)parent.GetAncestor(depth);
			}
			if (current == null)
			{
				current = owner;
			}
			if (owner != current || !cursor.MoveNext())
			{
				if (current == this || owner == this)
				{
					current = owner;
				}
				else if (cursor.MoveNext())
				{
					// The non-short-circuit | makes every run's UpdateItems call run, even after
					// an earlier one has reported a change.
					changed = current.UpdateItems(items.GetRange(start, cursor.GetIndex() - start), depth) | changed;
					current = owner;
					start = cursor.GetIndex();
				}
				else if (owner == current)
				{
					changed = (current != null && current.UpdateItems(items.GetRange(start, items.Count - start), depth)) | changed;
				}
				else
				{
					changed = current.UpdateItems(items.GetRange(start, cursor.GetIndex() - start), depth) | changed;
					if (owner != null)
					{
						changed = owner.UpdateItems(items.GetRange(cursor.GetIndex(), items.Count - cursor.GetIndex()), depth) | changed;
					}
				}
			}
		}
		return changed;
	}

	public override List<IGraphicsState2> RegroupItems(List<IGraphicsState2> items, int mode)
	{
		return RegroupItems(items, mode, 0);
	}

	/// <summary>
	/// Splits runs the same way as UpdateItems, but collects every owner's result into grouped and
	/// skips nothing for this node. The +1 makes a boundary run include one more item.
	/// </summary>
	public virtual List<IGraphicsState2> RegroupItems(List<IGraphicsState2> items, int mode, int depth)
	{
		IQueue<IGraphicsState2> cursor = new ListCursor3<IGraphicsState2>(items);
		depth++;
		List<IGraphicsState2> grouped = new List<IGraphicsState2>();
		List<IGraphicsState2> result = new List<IGraphicsState2>();
		IListOperations current = null;
		int start = 0;
		while (cursor.MoveNext())
		{
			NodeBase6 parent = ((OperandBase)cursor.Next().GetOperand()).GetParentNode();
			IListOperations owner;
			if (parent == null)
			{
				owner = null;
			}
			else
			{
				owner = (IListOperations)parent.GetAncestor(depth);
			}
			if (current == null)
			{
				current = owner;
			}
			if (owner != current || !cursor.MoveNext())
			{
				if (cursor.MoveNext())
				{
					ListExtensions2.AppendAll<IGraphicsState2>(grouped, current.RegroupItems(items.GetRange(start, cursor.GetIndex() - start + 1), mode, depth));
					current = owner;
					start = cursor.GetIndex();
				}
				else if (owner == current)
				{
					ListExtensions2.AppendAll<IGraphicsState2>(grouped, current.RegroupItems(items.GetRange(start, items.Count - start), mode, depth));
				}
				else
				{
					ListExtensions2.AppendAll<IGraphicsState2>(grouped, current.RegroupItems(items.GetRange(start, cursor.GetIndex() - start + 1), mode, depth));
					if (owner != null)
					{
						ListExtensions2.AppendAll<IGraphicsState2>(grouped, owner.RegroupItems(items.GetRange(cursor.GetIndex(), items.Count - cursor.GetIndex()), mode, depth));
					}
				}
			}
		}
		// Every regrouped operand gets its parent wrapped in a NestedNode under this node before
		// it is added to the result.
		IQueue<IGraphicsState2> groupedCursor = new ListCursor3<IGraphicsState2>(grouped);
		while (groupedCursor.MoveNext())
		{
			OperandBase operand = (OperandBase)groupedCursor.Next().GetOperand();
			operand.SetParentNode(Resolve(new NestedNode(this, operand.GetParentNode())));
			result.Add((IGraphicsState2)operand);
		}
		return result;
	}
}
