/*
 * Renders a run of annotation entries into one line box built on demand. Render first calls
 * Resolve, which creates the box, lets the parent resolve its height and attaches it as a child.
 * It then gathers the positioned range and the entries to draw, renders the children between two
 * MarkRange calls, and drops the box so the next Render builds a new one.
 */
using System.Collections.Generic;

internal sealed class AnnotationRenderer : ContainerBase2
{
	private LineBox lineBox;

	private int level;

	private int height;

	internal AnnotationModel GetModel()
	{
		return (AnnotationModel)base.Model;
	}

	/// <summary>
	/// Takes effect only if called before Resolve builds the line box, because the level is copied
	/// into the box there.
	/// </summary>
	public void SetLevel(int value)
	{
		this.level = value;
	}

	public override void Render(IValueCell<AnnotationEntry> entries, ShapeStyle4 style)
	{
		this.Resolve(null);
		this.BeginRender();
		ShapeStyle4 childStyle = new ShapeStyle4(0, style);
		AnnotationEntry first = null;
		AnnotationEntry last = null;
		ITreeNode firstNode = null;
		ITreeNode lastNode = null;
		List<AnnotationEntry> list = new List<AnnotationEntry>();
		// The first and last entries with a non-negative position bound MarkRange. Item callbacks
		// add their target and record that target's node, span edit markers are added as they are,
		// and other entries are skipped.
		while (entries.HasValue())
		{
			AnnotationEntry entry = entries.GetValue();
			if (entry != null)
			{
				if (entry.GetPosition() >= 0)
				{
					if (first == null)
					{
						first = entry;
					}
					last = entry;
				}
				if (entry is ItemCallbackImpl)
				{
					list.Add(entry.GetTarget());
					lastNode = entry.GetTarget().GetNode();
					if (firstNode == null)
					{
						firstNode = lastNode;
					}
				}
				else if (entry is EditResolver.SpanEditMarker)
				{
					list.Add(entry);
				}
			}
		}
		this.MarkRange(true, this.GetStartPosition(first), this.GetEndPosition(last));
		EntryCursor<AnnotationEntry> cursor = new EntryCursor<AnnotationEntry>(new ListIterator<AnnotationEntry>(list));
		ITreeNode node;
		while ((node = cursor.Next()) != null)
		{
			// Flag 32 goes only to the first callback node and flag 128 only to the last, so a
			// single callback node gets both.
			childStyle.SetFlag(32, node == firstNode);
			childStyle.SetFlag(128, node == lastNode);
			childStyle.SetMiterLimit(style.GetMiterLimit());
			childStyle.SetLineKind(style.GetLineKind());
			node.Render(cursor, childStyle);
		}
		this.MarkRange(false, this.GetStartPosition(first), this.GetEndPosition(last));
		this.EndRender();
		// Clearing the cached box makes the next Resolve build and attach a new one.
		this.lineBox = null;
		this.SetLastEntry(last);
	}

	public override ArgumentSet Resolve(ArgumentSet args)
	{
		if (this.lineBox == null)
		{
			this.lineBox = new LineBox();
			this.lineBox.SetKind(2);
			this.lineBox.SetLevel(this.level, false, false);
			this.lineBox.SetHeight(this.height);
			LayoutHelper.ApplyStyle(this.lineBox, this.GetModel().GetStyle());
			ArgumentSet resolved = base.Parent.Resolve(this.lineBox);
			int resolvedHeight = resolved.GetHeight();
			this.lineBox.SetHeight(resolvedHeight);
			base.AddChild(this.lineBox);
		}
		return this.lineBox;
	}

	public override void Bind(ArgumentSet args)
	{
		if (this.lineBox != null)
		{
			this.lineBox.Merge((LineBox)args);
		}
	}

	public override CompositeNode GetContentNode()
	{
		return this.GetModel().GetRoot();
	}

	public override ColorFlags2 GetLeadingFlags()
	{
		return ColorFlags2.None;
	}

	public override ColorFlags2 GetTrailingFlags()
	{
		return ColorFlags2.None;
	}
}
