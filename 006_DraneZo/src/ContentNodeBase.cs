/*
 * Abstract base for layout nodes tied to an owning TreeNodeBase. Most lookups walk up the
 * GetParent chain to the first ancestor that meets a test, and return 0 or null when the chain
 * runs out. GetAttributeValue answers codes 3 to 6 itself when the label is its own owner. For any
 * other label it hands the request to the nearest ancestor whose GetBounds matches. Members that
 * throw NotSupportedException must be overridden by any subclass that the walks reach.
 */
using System;
using System.Collections.Generic;

#pragma warning disable 0108, 1591, 19
internal abstract class ContentNodeBase : ILayoutNode2, Argument2
{
	/// <summary>
	/// Read back through IsEmpty; GetStructuralValue and FindStructuralPosition stop at ancestors
	/// for which IsEmpty is true.
	/// </summary>
	protected bool StructureFlag;

	/// <summary>
	/// Read back through IsComplete; FindOuterValue and FindNestingLevel stop at ancestors that are
	/// complete but not ready.
	/// </summary>
	protected bool RangeFlag;

	/// <summary>
	/// Stays null with the parameterless constructor; GetAttributeValue compares labels against it
	/// and GetBounds returns it.
	/// </summary>
	protected TreeNodeBase Owner;

	protected int StartIndex;

	protected int EndIndex;

	protected bool Flagged;

	protected bool Marked;

	public abstract void Attach(ILayoutNode2 parent);
	public abstract ILayoutNode2 GetParent();
	public abstract void __n700a670e724e2ecba4553b61();
	public abstract DocumentPageHandler GetPlan();
	public abstract bool IsDirty();
	public abstract void SetDirty(bool dirty);
	public abstract LayoutBox7 Merge(LayoutBox7 box);
	public abstract void Apply(LayoutBox7 box);
	public abstract void __n9cafc85f3995a260e5d88d6d(ICursor2<NodeBase6> cursor, RenderOptions6 options);
	public abstract bool HasChild(int index);
	public abstract List<ILayoutNode2> GetChildren();
	public abstract void AddChild(ILayoutNode2 child);
	public abstract void AddChildren(List<ILayoutNode2> children);
	public abstract List<IGraphicsState2> Collect(RenderOptions6 options, int mcid);
	public abstract List<IGraphicsState2> __n94fd30f6205c22cdea381d34(List<IGraphicsState2> items, int mcid);
	public abstract NodeBase6 Resolve(NodeBase6 node);

	public ContentNodeBase()
	{
		Owner = null;
	}

	/// <summary>
	/// label1 is dereferenced, so it must be non-null; since IsEmpty here returns the flag just
	/// set, a node whose owner reports true also starts with RangeFlag true.
	/// </summary>
	public ContentNodeBase(TreeNodeBase label1)
	{
		Owner = label1;
		SetStructureFlag(label1.__na5e4dfea920cc37bc2ef1810());
		if (IsEmpty())
		{
			SetRangeFlag(true);
		}
	}

	public virtual bool HasChildren()
	{
		return false;
	}

	/// <summary>
	/// Codes other than 3 to 6 give 0 for the owner's label; a label matching no ancestor's bounds
	/// also gives 0.
	/// </summary>
	public virtual int GetAttributeValue(int n, TreeNodeBase label)
	{
		if (label == Owner)
		{
			switch (n)
			{
				case 5:
					return FindOuterValue();
				case 6:
					return FindNestingLevel();
				case 3:
					return GetNextValue();
				case 4:
					return GetStructuralValue();
				default:
					return 0;
			}
		}

		ILayoutNode2 node = GetParent();
		while (node != null && label != node.GetBounds())
		{
			node = node.GetParent();
		}
		if (node != null)
		{
			return node.GetAttributeValue(n, label);
		}

		return 0;
	}

	/// <summary>
	/// Returns the __nf78588290f0cefe958850afb value of the nearest complete, not-ready ancestor.
	/// </summary>
	protected int FindOuterValue()
	{
		for (ILayoutNode2 node = GetParent(); node != null; node = node.GetParent())
		{
			if (node.IsComplete() && !node.IsReady())
			{
				return node.__nf78588290f0cefe958850afb();
			}
		}
		return 0;
	}

	protected virtual int GetDefaultDepth()
	{
		return 1;
	}

	/// <summary>
	/// ParagraphLayout3 ancestors are skipped without counting. The counter starts at
	/// GetDefaultDepth and drops at each complete, not-ready ancestor. With depth 1, the first such
	/// ancestor's height is returned even if it is -1. With depth 2, a first height of -1 is passed
	/// over and the second one is returned whatever it is.
	/// </summary>
	protected int FindNestingLevel()
	{
		ILayoutNode2 node = GetParent();
		int num = GetDefaultDepth();
		while (node != null)
		{
			if (node is ParagraphLayout3)
			{
				node = node.GetParent();
				continue;
			}

			if (node.IsComplete() && !node.IsReady())
			{
				int row = node.GetHeight();
				num--;
				if (row != -1 || num == 0)
				{
					return row;
				}
			}

			node = node.GetParent();
		}

		return 0;
	}

	/// <summary>
	/// Returns the nearest ElementBase6 ancestor whose context's ecip() is true.
	/// </summary>
	internal IDocumentModel FindPrecedingBlock()
	{
		for (ILayoutNode2 node = GetParent(); node != null; node = node.GetParent())
		{
			ElementBase6 element = node as ElementBase6;
			if (element == null || !element.GetContext().ecip())
			{
				continue;
			}

			return element;
		}

		return null;
	}

	/// <summary>
	/// Tests are applied in order on each IDocumentModel ancestor with a style. A cebj of 1, 206,
	/// 110 or 215 returns the model before the ecip test is tried. The PathSearchContext case
	/// returns element, which is null when that ancestor is not an ElementBase6.
	/// </summary>
	internal IDocumentModel FindOwningSpan(bool flag)
	{
		for (ILayoutNode2 node = GetParent(); node != null; node = node.GetParent())
		{
			IDocumentModel model = node as IDocumentModel;
			if (model == null)
			{
				continue;
			}

			LayoutValue style = model.GetStyleForContainer();
			if (style == null)
			{
				continue;
			}

			if (style.cebj == 1 || style.cebj == 206 || style.cebj == 110 || style.cebj == 215)
			{
				return model;
			}

			ElementBase6 element = node as ElementBase6;
			if (element != null && element.GetContext().ecip())
			{
				if (flag)
				{
					return element;
				}

				// Requires the element to have a parent; the grandparent is returned only if it is
				// an IDocumentModel, otherwise null.
				return element.GetParent().GetParent() as IDocumentModel;
			}

			if (element != null && style.cebj == 9)
			{
				LayoutBox8 box = this as LayoutBox8;
				if (box != null && box.GetComputedStyle().cebj == 1 && box.GetComputedStyle().cebn.__n89fb19598f301a1da5586b5c() == 9 && box.GetComputedStyle().cebl.__n89fb19598f301a1da5586b5c() == 9 && box.GetComputedStyle().cebk.__n89fb19598f301a1da5586b5c() == 9 && box.GetComputedStyle().cebm.__n89fb19598f301a1da5586b5c() == 9)
				{
					return element;
				}
			}

			if (model is TabStopLayout && this is PositionedElement)
			{
				return model;
			}

			if (node.GetParent() is PathSearchContext)
			{
				return element;
			}
		}

		return null;
	}

	/// <summary>
	/// Reads the direct parent only, giving 0 at the root; GetNextPosition does the same with
	/// GetHeight.
	/// </summary>
	protected int GetNextValue()
	{
		ILayoutNode2 node = GetParent();
		if (node != null)
		{
			return node.__nf78588290f0cefe958850afb();
		}

		return 0;
	}

	protected int GetNextPosition()
	{
		ILayoutNode2 node = GetParent();
		if (node != null)
		{
			return node.GetHeight();
		}

		return 0;
	}

	public int GetStructuralValue()
	{
		for (ILayoutNode2 node = GetParent(); node != null; node = node.GetParent())
		{
			if (node.IsEmpty())
			{
				return node.__nf78588290f0cefe958850afb();
			}
		}
		return 0;
	}

	/// <summary>
	/// An ancestor for which IsEmpty is true ends the search only if it is a PathSearchContext or
	/// an ElementBase6 whose kind is 1, 51, 206 or 215; any other such ancestor is passed over.
	/// </summary>
	protected int FindStructuralPosition()
	{
		for (ILayoutNode2 node = GetParent(); node != null; node = node.GetParent())
		{
			if (!node.IsEmpty())
			{
				continue;
			}

			if (node is ElementBase6)
			{
				int kind = (node as ElementBase6).GetContext().echv().cebj;
				if (kind == 1 || kind == 51 || kind == 206 || kind == 215)
				{
					return node.GetHeight();
				}
			}
			else if (node is PathSearchContext)
			{
				return node.GetHeight();
			}
		}

		return 0;
	}

	public virtual int GetIndex()
	{
		return StartIndex;
	}

	public virtual int __nc0917bfad5921a75710756c5()
	{
		return EndIndex;
	}

	public virtual bool IsRoot()
	{
		return Flagged;
	}

	public virtual bool IsLeaf()
	{
		return Marked;
	}

	internal virtual void SetValue(int value)
	{
		throw new NotSupportedException(StringDecoder2.GetString(1579547952));
	}

	internal virtual void SetSecondaryValue(int value)
	{
		throw new NotSupportedException(StringDecoder2.GetString(1579547952));
	}

	public virtual int __nf78588290f0cefe958850afb()
	{
		throw new NotSupportedException(StringDecoder2.GetString(1579548126));
	}

	public virtual int GetHeight()
	{
		throw new NotSupportedException(StringDecoder2.GetString(1579548053));
	}

	public virtual bool IsEmpty()
	{
		return StructureFlag;
	}

	protected void SetStructureFlag(bool value)
	{
		StructureFlag = value;
	}

	public virtual bool IsComplete()
	{
		return RangeFlag;
	}

	protected void SetRangeFlag(bool value)
	{
		RangeFlag = value;
	}

	public virtual bool IsReady()
	{
		return false;
	}

	public TreeNodeBase GetBounds()
	{
		return Owner;
	}

	/// <summary>
	/// False at the root; otherwise it takes the parent's answer, so the result comes from the
	/// first ancestor that overrides this member.
	/// </summary>
	public virtual bool __n179268b54cefc5b5b1d6a798()
	{
		ILayoutNode2 node = GetParent();
		return node != null && node.__n179268b54cefc5b5b1d6a798();
	}

	public bool IsPruned()
	{
		ILayoutNode2 node = GetParent();
		return node != null && node.IsPruned();
	}

	public virtual void Invalidate()
	{
		throw new NotSupportedException(StringDecoder2.GetString(1579547952));
	}

	public virtual bool __n3024878a0b39e33bffe2ca24()
	{
		return false;
	}

	public virtual List<IGraphicsState2> Collect(RenderOptions6 tagg, int num_mcid, Stack<ILayoutNode2> graphStack, NodeBase6 mcLogger, ILayoutNode2 prev_item)
	{
		throw new NotSupportedException(StringDecoder2.GetString(1579547952));
	}
}
