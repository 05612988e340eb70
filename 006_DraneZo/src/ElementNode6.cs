/*
 * Holds a named node with a resource collection, a clip profile and display settings such as
 * visibility, opacity, fill and spacing, and it takes part in two visitor walks. Its children come
 * only from the constructor's style sheets. Clone builds a separate node that carries the scalar
 * settings over.
 */
using System;

[Serializable]
internal sealed class ElementNode6 : CompositeNode4
{
	private object tag;

	private bool isEnabled;

	private bool isVisible;

	private float? opacity;

	private LayerCompositor.BlendMode2 fill;

	private NodeKind? spacing;

	private LayerCompositor.BlendProfile clip;

	/// <summary>
	/// Each style sheet is added as a child in argument order. Passing no arguments gives an empty
	/// node, which is what Clone uses.
	/// </summary>
	public ElementNode6(params Node5[] styleSheets)
	{
		foreach (Node5 styleSheet in styleSheets)
		{
			AddChild(styleSheet);
		}
	}

	public override void Accept(NodeVisitor8 visitor)
	{
		// The visitor decides whether this subtree is entered: when ShouldVisitUrh returns false,
		// neither the base walk nor LeaveUrh runs.
		if (visitor.ShouldVisitUrh(this))
		{
			base.Accept(visitor);
			visitor.LeaveUrh(this);
		}
	}

	public override void Accept(ElementRenderer4 visitor)
	{
		if (visitor.ShouldVisitUrh(this))
		{
			base.Accept(visitor);
			visitor.LeaveUrh(this);
		}
	}

	public object GetTag()
	{
		return tag;
	}

	public void SetTag(object value)
	{
		tag = value;
	}

	public bool GetIsEnabled()
	{
		return isEnabled;
	}

	public void SetIsEnabled(bool value)
	{
		isEnabled = value;
	}

	public bool GetIsVisible()
	{
		return isVisible;
	}

	public void SetIsVisible(bool value)
	{
		isVisible = value;
	}

	public float? GetOpacity()
	{
		return opacity;
	}

	public void SetOpacity(float? value)
	{
		opacity = value;
	}

	public LayerCompositor.BlendMode2 GetFill()
	{
		return fill;
	}

	public void SetFill(LayerCompositor.BlendMode2 value)
	{
		fill = value;
	}

	public NodeKind? GetSpacing()
	{
		return spacing;
	}

	public void SetSpacing(NodeKind? value)
	{
		spacing = value;
	}

	public LayerCompositor.BlendProfile GetClip()
	{
		return clip;
	}

	public void SetClip(LayerCompositor.BlendProfile value)
	{
		clip = value;
	}

	public ElementNode6 Clone()
	{
		ElementNode6 node = new ElementNode6();
		// Resource pairs, the name, flags, fill, spacing and opacity are set on the new node, and
		// the clip is cloned when present. The tag and any children are not carried over.
		foreach (StringPair2 item in GetResources())
		{
			node.GetResources().Add(item.GetFirst(), item.GetSecond());
		}
		node.SetName(GetName());
		if (GetClip() != null)
		{
			node.SetClip(GetClip().Clone());
		}
		node.SetIsVisible(GetIsVisible());
		node.SetIsEnabled(GetIsEnabled());
		node.SetFill(GetFill());
		node.SetSpacing(GetSpacing());
		node.SetOpacity(GetOpacity());
		return node;
	}
}
