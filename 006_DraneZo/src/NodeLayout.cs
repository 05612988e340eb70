/*
 * Places a node's first child vertically, then shifts children along x by alignment.
 * LayoutSiblings adjusts both the node and the child, remaps two alignment values, and passes the
 * child to ApplyAlignment. ApplyAlignment moves each eligible child by the gap between the given
 * offset and that child's Weight.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class NodeLayout
{
	public static void LayoutSiblings(IPropertySet node)
	{
		// Acts only on a non-null node that has an extent, a matching decoded value and a visible
		// first extent.
		if (node != null && node.Extent().Count > 0 && node.__ne961bedff80318a39f56d429() == StringDecoder2.GetString(1580393505) && node.Extent()[0].IsVisible())
		{
			IPropertySet child = node.Extent()[0];
			float shift = 0f;
			if (child.Style().dxzc() == DisplayKind.cyfz)
			{
				if (!child.__nb2e6b665abde0b73fbe2659e().IsInherit())
				{
					shift = (float)child.__nb2e6b665abde0b73fbe2659e();
				}
				else if (!child.Style().dycm().IsInherit())
				{
					shift = -(float)child.Padding();
				}
			}
			// If Skew exceeds the child's Offset, half their difference goes into the child's
			// final move: Skew 10 and Offset 4 subtract Ratio + 3 + 4. Otherwise half of Offset
			// minus Skew is added to Mass or to Vertical.
			if (node.Skew() > child.Offset())
			{
				node.Host(node.Host() - child.Velocity2());
				node.Translate(0f, -(float)child.Velocity2());
				node.Vertical(node.__nd5cdef89743329e16fdd38af() + child.Velocity2());
				child.Translate(0f, (float)child.Velocity2());
				child.Translate(0f, shift - (float)(node.Ratio() + (node.Skew() - child.Offset()) / 2f + child.Offset()));
			}
			else
			{
				CssValue delta = (child.Offset() - node.Skew()) / 2f;
				if (node.IsReversed())
				{
					node.Mass(node.Mass() + delta);
				}
				else
				{
					node.Vertical(node.__nd5cdef89743329e16fdd38af() + delta);
				}
				node.Host(node.Host() + (delta + child.Depth() - child.Velocity2()));
				node.Translate(0f, -(float)node.Skew());
				node.Vertical(node.__nd5cdef89743329e16fdd38af() + node.Skew());
				child.Translate(0f, (float)node.Skew());
				child.Translate(0f, shift - (float)(node.Skew() + node.Ratio()));
			}
			Alignment8 alignment = child.Style().dxzu();
			// czga becomes czgh and czgb becomes czgc, the two values ApplyAlignment acts on.
			if (alignment == Alignment8.czga)
			{
				alignment = Alignment8.czgh;
			}
			else if (alignment == Alignment8.czgb)
			{
				alignment = Alignment8.czgc;
			}
			ApplyAlignment(node, alignment, node.Front(), new IPropertySet[1] { child });
		}
	}

	public static void ApplyAlignment(IPropertySet node, Alignment8 alignment, CssValue offset, IEnumerable<IPropertySet> children)
	{
		Action<Func<float, float>> shiftChildren = delegate(Func<float, float> scale)
		{
			foreach (IPropertySet item in children.Where((IPropertySet candidate) => !candidate.IsSplit() && !candidate.IsEnabled()))
			{
				// An offset of 20 and a Weight of 12 give 8, which czgc moves in full and czgh as
				// 4; gaps that are not positive, and any other alignment, move nothing.
				CssValue delta = item.Front() == CssValue.Initial ? CssValue.Initial : offset - item.Weight();
				if (delta > 0f)
				{
					item.Translate(scale((float)delta), 0f);
				}
			}
		};
		switch (alignment)
		{
		case Alignment8.czgc:
			shiftChildren((float value) => value);
			break;
		case Alignment8.czgh:
			shiftChildren((float value) => value / 2f);
			break;
		}
	}
}
