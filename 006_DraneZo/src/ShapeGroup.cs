/*
 * Group of ColorTransformBase items carrying collapsed, visible and locked flags and an anchor
 * point. It is built from a list of items or read from XML; attributes set the flags and the
 * point, and each known child element becomes a child object handed this group. Cloning creates a
 * new group in the given registry, copies the four state fields through AddChild and then calls
 * CopyFrom.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

internal sealed class ShapeGroup : ElementList3<ColorTransformBase>
{
	private bool collapsed = false;
	private PointF anchorPoint;
	private bool visible = true;
	private bool locked = false;

	/// <summary>
	/// Items are appended in list order to the list GetItems returns.
	/// </summary>
	internal ShapeGroup(ResourceRegistry4 registry, PointF anchorPoint, List<ColorTransformBase> items, bool collapsed = false) : base(registry)
	{
		this.anchorPoint = anchorPoint;
		this.collapsed = collapsed;
		foreach (ColorTransformBase item in items)
		{
			GetItems().Add(item);
		}
	}

	/// <summary>
	/// Chains to the registry-only constructor, so the group starts with no items.
	/// </summary>
	internal ShapeGroup(ResourceRegistry4 registry, PointF anchorPoint, bool collapsed = false) : this(registry)
	{
		this.anchorPoint = anchorPoint;
		this.collapsed = collapsed;
	}

	internal ShapeGroup(ResourceRegistry4 registry) : base(registry)
	{
	}

	internal override void LoadFromXml(XmlElement element)
	{
		collapsed = SvgParser.GetBoolAttribute(element, StringDecoder2.GetString(1581227390), false);
		anchorPoint = SvgParser.GetPointAttribute(element, StringDecoder2.GetString(1580252807), true);
		string visibility = SvgParser.GetStringAttribute(element, StringDecoder2.GetString(1581227279), false);
		// The group is visible when the attribute is absent or empty, or when it equals one
		// specific value; any other value hides it.
		visible = string.IsNullOrEmpty(visibility) || visibility == StringDecoder2.GetString(1580669102);
		// A non-element child node is skipped, and elements after it are still read; an unknown
		// element name throws.
		foreach (XmlNode node in element.ChildNodes)
		{
			XmlElement child = node as XmlElement;
			if (child == null)
			{
				continue;
			}
			string name = child.Name;
			if (name == StringDecoder2.GetString(1581227292))
			{
				// The created object is not stored here; it receives this group as its second
				// constructor argument.
				new RotatedStamp(child, this);
			}
			else if (name == StringDecoder2.GetString(1581227493))
			{
				new ExpressionNode(child, this);
			}
			else if (name == StringDecoder2.GetString(1581227507))
			{
				new ExpressionNode6(child, this);
			}
			else if (name == StringDecoder2.GetString(1581227419))
			{
				new LeafHandle(child, this);
			}
			else
			{
				// The message formats the parent element's name and a fixed text, not the name of
				// the child that failed.
				throw new ArgumentException(string.Format(StringDecoder2.GetString(1581240576), element.Name, StringDecoder2.GetString(1581227375)));
			}
		}
	}

	internal override void Accept(ContentVisitorBase visitor)
	{
		// When the visitor declines, neither the base traversal nor OnAnnotation runs.
		if (!visitor.ShouldVisitAnnotation(this))
		{
			return;
		}
		base.Accept(visitor);
		visitor.OnAnnotation(this);
	}

	public List<ColorTransformBase> GetItems2()
	{
		// Unlike GetItems, this accessor calls EnsureValid before returning the list.
		EnsureValid();
		return GetItems();
	}

	public bool IsCollapsed()
	{
		return collapsed;
	}

	public void SetCollapsed(bool value)
	{
		collapsed = value;
	}

	internal bool IsLocked()
	{
		return locked;
	}

	internal void SetLocked(bool value)
	{
		locked = value;
	}

	public PointF GetAnchorPoint()
	{
		return anchorPoint;
	}

	public void SetAnchorPoint(PointF value)
	{
		anchorPoint = value;
	}

	public bool IsVisible()
	{
		return visible;
	}

	public void SetVisible(bool value)
	{
		visible = value;
	}

	public ShapeGroup CloneAsShape()
	{
		return (ShapeGroup)CreateChild(true, context3);
	}

	internal override TreeNode4 Clone(bool deep, ResourceRegistry4 registry)
	{
		EnsureValid();
		ShapeGroup copy = new ShapeGroup(registry);
		// AddChild copies only the four state fields; item contents come from CopyFrom afterwards.
		copy.AddChild(this);
		copy.CopyFrom(this);
		return copy;
	}

	internal override void AddChild(TreeNode4 node)
	{
		// The cast throws InvalidCastException for any node that is not a ShapeGroup.
		ShapeGroup source = (ShapeGroup)node;
		collapsed = source.collapsed;
		anchorPoint = source.anchorPoint;
		visible = source.visible;
		locked = source.locked;
	}
}
