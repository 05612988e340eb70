/*
 * Turns a tree of CommandResult nodes into Element4 graphics built through one shared
 * GeometryFactory. ConvertElement dispatches on each node's runtime type. Group nodes convert
 * their children recursively through ConvertChildren, which always requests raw elements.
 * Top-level ConvertItem calls wrap any result that is not a ResizableBox in an 816 by 1056 box.
 * Colours, points, sizes, fonts, pens and brushes are mapped by the small To* helpers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class GraphicsConverter
{
	private static readonly GeometryFactory factory = GeometryFactory.GetInstance();

	/// <summary>
	/// A null collection gives null. An item of no handled type yields null from ConvertElement,
	/// and that null is still placed in a new box.
	/// </summary>
	public static ICollection<Element4> ConvertAll(ICollection<CommandResult> items)
	{
		if (items == null)
		{
			return null;
		}
		IList<Element4> list = new List<Element4>();
		foreach (CommandResult item in items)
		{
			list.Add(ConvertItem(item, forcePdfInterpretation: false));
		}
		return list;
	}

	/// <summary>
	/// Each item's raw element goes straight into one shared 816 by 1056 box, with no per-item
	/// wrapping.
	/// </summary>
	public static ResizableBox ConvertGroup(CommandResult[] items)
	{
		ResizableBox box = new ResizableBox(816f, 1056f);
		foreach (CommandResult item in items)
		{
			box.__n0e5adb02bc38ca699b6bf8d1(ConvertElement(item, forcePdfInterpretation: false));
		}
		return box;
	}

	/// <summary>
	/// With forcePdfInterpretation true the element is returned unchanged. With false, anything
	/// that is not already a ResizableBox gets a fresh 816 by 1056 box around it.
	/// </summary>
	public static Element4 ConvertItem(CommandResult item, bool forcePdfInterpretation)
	{
		Element4 element = ConvertElement(item, forcePdfInterpretation);
		if (!(element is ResizableBox) && !forcePdfInterpretation)
		{
			ResizableBox box = new ResizableBox(816f, 1056f);
			box.__n0e5adb02bc38ca699b6bf8d1(element);
			return box;
		}
		return element;
	}

	/// <summary>
	/// Type tests run in order, so a node matching several types takes the first branch. NodeGroup3
	/// subtypes are tested only inside the NodeGroup3 check, and an unmatched node returns null.
	/// </summary>
	private static Element4 ConvertElement(CommandResult item, bool forcePdfInterpretation)
	{
		if (item is CurveNode || item is ImageElement6)
		{
			Element4 element = null;
			// The colour starts as goyz and is replaced by the one the built curve or path
			// reports.
			ColorValue6 color = ColorValue6.goyz;
			if (item is CurveNode)
			{
				element = ConvertCurve((CurveNode)item);
				color = ((QuadShape)element).GetStyle();
			}
			if (item is ImageElement6)
			{
				element = ConvertPath((ImageElement6)item);
				color = ((BitmapElement)element).crsw();
			}
			// Raw requests get the bare shape. Otherwise the shape is placed in a builder inside a
			// path stroked by a 0.4 wide pen of its colour, and that path inside a group.
			if (forcePdfInterpretation)
			{
				return element;
			}
			// A null colour falls back to goyz so the outline brush always has a colour.
			if (color == null)
			{
				color = ColorValue6.goyz;
			}
			PathElement path = new PathElement();
			BrushBase3 brush = new ContextBinding(color);
			PenSettings pen = new PenSettings(brush, 0.4f);
			path.__nce801cbca4026f92ad836163(pen);
			PathBuilder7 builder = new PathBuilder7();
			path.__n0e5adb02bc38ca699b6bf8d1(builder);
			builder.__n0e5adb02bc38ca699b6bf8d1(element);
			GroupElement2 group = new GroupElement2();
			group.__n0e5adb02bc38ca699b6bf8d1(path);
			return group;
		}
		if (item is pff)
		{
			return ConvertText((pff)item);
		}
		if (item is GlyphBox)
		{
			return ConvertGlyphBox((GlyphBox)item);
		}
		if (item is FontRecord3)
		{
			return ConvertImage((FontRecord3)item);
		}
		if (item is NodeGroup3)
		{
			if (item is LayoutGroup)
			{
				return ConvertSequence((LayoutGroup)item);
			}
			if (item is Size3)
			{
				return ConvertSized((Size3)item);
			}
			if (item is GroupNode4)
			{
				return ConvertGroupNode((GroupNode4)item);
			}
			if (item is StyledNode)
			{
				return ConvertStyledNode((StyledNode)item);
			}
			if (item is OptionFlag2)
			{
				return ConvertSwitch((OptionFlag2)item);
			}
			if (item is NullVisitor)
			{
				return ConvertPlainGroup((NullVisitor)item);
			}
			if (item is FontInfo)
			{
				return ConvertFirstGlyph((FontInfo)item);
			}
		}
		return null;
	}

	private static Element4 ConvertText(pff text)
	{
		return factory.CreateText(ToPoint(text.dzaj()), text.dzal());
	}

	private static Element4 ConvertPath(ImageElement6 image)
	{
		PointF[] array = ToPoints(image.gged());
		ColorValue6 color = ToColor(image.ggee());
		return factory.CreatePath(array, color);
	}

	private static PointF[] ToPoints(IList<PointCoord> points)
	{
		PointF[] array = new PointF[points.Count];
		for (int i = 0; i < points.Count; i++)
		{
			array[i] = ToPoint(points[i]);
		}
		return array;
	}

	/// <summary>
	/// Location, size and raw bytes come straight from the record, with no checks.
	/// </summary>
	private static Element4 ConvertImage(FontRecord3 record)
	{
		PointF location = ToPoint(record.GetLayout());
		SizeF size = ToSize(record.GetBounds());
		byte[] binaries = record.GetRawData();
		return factory.CreateImage(location, size, binaries);
	}

	/// <summary>
	/// Conversion changes the source: ffye(null) is called on it after the location is read and
	/// before the size is read.
	/// </summary>
	private static Element4 ConvertGlyphBox(GlyphBox box)
	{
		StyledFont font = ToFont(box.ffxg());
		Color2 fill = box.ffxh();
		// A null fill maps to goyz; gped is always passed as the second colour.
		ColorValue6 color = fill == null ? ColorValue6.goyz : ToColor(fill);
		PointF location = ToPoint(box.ffxi());
		box.ffye(null);
		SizeF size = ToSize(box.ffxm());
		string text = box.ffxl();
		return factory.CreateRun(font, color, ColorValue6.gped, location, text, size);
	}

	private static SizeF ToSize(FontBounds bounds)
	{
		return factory.CreateSize(bounds.ctcs(), bounds.ctcr());
	}

	private static StyledFont ToFont(FontMetrics5 metrics)
	{
		return factory.CreateFont(metrics.fjxe(), metrics.fjwz(), metrics.fjwv());
	}

	/// <summary>
	/// Null maps to null; only the red, green and blue bytes are carried over.
	/// </summary>
	private static ColorValue6 ToColor(Color2 color)
	{
		if (color != null)
		{
			return factory.CreateColor(color.GetRedByte(), color.GetGreenByte(), color.GetBlueByte());
		}
		return null;
	}

	private static Element4 ConvertSwitch(OptionFlag2 option)
	{
		return factory.CreateSwitch(option.IsEnabled(), ConvertChildren(option));
	}

	/// <summary>
	/// The factory stack must be a PathElement or the cast throws; pen, brush and btdl() are
	/// applied to it afterwards.
	/// </summary>
	private static Element4 ConvertStyledNode(StyledNode node)
	{
		Element4[] children = ConvertChildren(node);
		PathElement path = (PathElement)factory.CreateStack(children);
		path.__nce801cbca4026f92ad836163(ToPen(node.btdj()));
		path.__nd8bd08f7696c346549c81b1e(ToBrush(node.btdh()));
		path.bulk(node.btdl());
		return path;
	}

	/// <summary>
	/// A null style gives no pen. The dash pattern is copied only for DashStyle.Custom, while every
	/// other pen property is copied in all cases.
	/// </summary>
	private static PenSettings ToPen(cxv style)
	{
		if (style == null)
		{
			return null;
		}
		BrushBase3 brush = ToBrush(style.GetBrush());
		PenSettings pen = factory.CreateScaled(brush, style.GetWidth());
		pen.SetDashStyle(style.GetDashStyle());
		if (style.GetDashStyle() == DashStyle.Custom)
		{
			pen.SetDashPattern(style.GetDashPattern());
		}
		pen.SetStartOffset(style.GetDashOffset());
		pen.SetEndCap(style.GetLineCap());
		pen.SetLineJoin(style.GetLineJoin());
		pen.SetMiterLimit(style.GetMiterLimit());
		return pen;
	}

	/// <summary>
	/// Only FillKind.Solid is handled; any other kind throws ArgumentException with the kind
	/// appended to the message.
	/// </summary>
	private static BrushBase3 ToBrush(ValueHolder5 holder)
	{
		if (holder == null)
		{
			return null;
		}
		if (holder.GetStore() == FillKind.Solid)
		{
			ColorValue6 color = ToColor(((ColorSpaceHolder)(object)holder).egna());
			return factory.CreateClip(color);
		}
		throw new ArgumentException(StringTable5.Lookup(-843612904) + holder.GetStore());
	}

	/// <summary>
	/// When the node has a secondary styled node, that node is converted through ConvertStyledNode
	/// and attached to the group.
	/// </summary>
	private static Element4 ConvertGroupNode(GroupNode4 node)
	{
		Element4[] children = ConvertChildren(node);
		GroupElement2 group = (GroupElement2)factory.CreateContainer(node, children);
		if (node.__n08fe3d29fc8da9203ea83161() != null)
		{
			group.__n397101da7ccf4d45eba3955f((PathElement)ConvertStyledNode(node.__n08fe3d29fc8da9203ea83161()));
		}
		return group;
	}

	private static Element4 ConvertCurve(CurveNode curve)
	{
		return factory.CreateQuad(curve.gfsy(), ToColor(curve.gfsv()));
	}

	private static Element4 ConvertSized(Size3 size)
	{
		return factory.CreateGroup(size.GetWidth(), size.GetHeight(), ConvertChildren(size));
	}

	private static Element4 ConvertSequence(NodeGroup3 group)
	{
		Element4[] children = ConvertChildren(group);
		return factory.CreateSequence(children);
	}

	private static Element4 ConvertPlainGroup(NodeGroup3 group)
	{
		return factory.CreateSequence(ConvertChildren(group));
	}

	/// <summary>
	/// An empty group, or one whose first child is not a GlyphBox, becomes a sequence of all its
	/// children. Otherwise only the first GlyphBox is converted and the other children are dropped.
	/// </summary>
	private static Element4 ConvertFirstGlyph(NodeGroup3 group)
	{
		if (group.gewe() == 0)
		{
			return factory.CreateSequence(ConvertChildren(group));
		}
		if (group[0] is GlyphBox)
		{
			return ConvertGlyphBox((GlyphBox)group[0]);
		}
		return factory.CreateSequence(ConvertChildren(group));
	}

	private static PointF ToPoint(PointCoord point)
	{
		return factory.CreatePoint(point.ggjk, point.ggjl);
	}

	/// <summary>
	/// The array is sized by gewe() and filled by enumeration, so both must agree on the child
	/// count. Children are converted raw, so none is boxed or outlined.
	/// </summary>
	private static Element4[] ConvertChildren(NodeGroup3 group)
	{
		Element4[] array = new Element4[group.gewe()];
		int index = 0;
		foreach (CommandResult item in group)
		{
			array[index++] = ConvertItem(item, forcePdfInterpretation: true);
		}
		return array;
	}
}
