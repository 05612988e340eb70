/*
 * A container that lays out and renders its children in insertion order. It accepts only
 * ScaledGroup children and passes its horizontal alignment on to each one.
 */
using System;

internal sealed class ParagraphGroup : SceneNode
{
	internal override void Layout(ref ElementKey textFdState, ref ObjectMap tfs)
	{
		foreach (SceneNode child in this)
		{
			child.Layout(ref textFdState, ref tfs);
		}
	}

	internal override void AddChild(SceneNode child)
	{
		if (!(child is ScaledGroup))
		{
			throw new ArgumentException(StringDecoder2.GetString(1580669854));
		}

		// The alignment is copied into the child when the child is added, so later changes to this
		// group's alignment do not reach children added earlier.
		if (GetResource().ContainsKey(StyleKey.HorizontalAlignment))
		{
			child.GetResource().Store(StyleKey.HorizontalAlignment, GetResource()[StyleKey.HorizontalAlignment]);
		}

		if (!GetResource().ContainsKey(StyleKey.LeftMargin))
		{
			base.AddChild(child);
			return;
		}

		float num = (float)GetResource()[StyleKey.LeftMargin];
		// A zero left margin adds nothing; any other value gives the child a ScaledVisualGroup
		// carrying that margin.
		if (num != 0f)
		{
			child.AddChild(new ScaledVisualGroup(num, false));
		}

		base.AddChild(child);
	}

	internal override void Render(IGraphicsOps generator)
	{
		// Every child renders between the group's StrokeWithStyle call and the closing Clip call.
		generator.StrokeWithStyle(GetResource());
		foreach (SceneNode item in this)
		{
			item.Render(generator);
		}

		generator.Clip();
	}
}
