/*
 * Holds the drawing settings of one graphic element, such as size, opacity, rotation, paints and
 * border, along with path content whose changes are passed to subscribed handlers. The Content
 * setter replaces the content and AppendContent extends it, and both then invoke the handler
 * chain. That chain is built up and torn down with lock-free compare-and-swap loops. DeepCopy,
 * which ICloneable.Clone also calls, gives the copy its own content and options, while every other
 * field stays shared by reference. The nested static class lets other code in the assembly reach
 * the private owner, template, anchor and handler members.
 */
using System;
using System.Threading;

[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.Graphic)]
internal class ElementState : ICloneable
{
	private Element6 anchorElement;
	private IPathBuilder4 content;
	private BindingTemplate template;
	private Action<IPathBuilder4> contentChanged;
	private Alignment5 background;
	private float opacity;
	private float[] weights;
	private BorderStyle4 border;
	private float width;
	private float height;
	private IPaint startPoint;
	private IPaint endPoint;
	private IFontMetrics2 alignment;
	private float rotation;
	private FontStyle3 transform;
	private float spacing;

	private ItemHolder4 options;

	private IColorScheme owner;

	/// <summary>
	/// Options is created here so it is never null, because DeepCopy calls Options.Clone without
	/// checking.
	/// </summary>
	public ElementState()
	{
		SetOptions(new ItemHolder4());
	}

	private void AddContentChanged(Action<IPathBuilder4> handler)
	{
		Action<IPathBuilder4> current = contentChanged;

		Action<IPathBuilder4> previous;

		// CompareExchange returns the value it found, so a mismatch means another thread changed
		// the chain after it was read. The combined delegate was then built from a stale chain and
		// has to be rebuilt.
		do
		{
			previous = current;

			Action<IPathBuilder4> combined = (Action<IPathBuilder4>)Delegate.Combine(previous, handler);

			current = Interlocked.CompareExchange(ref contentChanged, combined, previous);
		}

		while (current != previous);
	}

	/// <summary>
	/// Works the same way as AddContentChanged. Removing a handler that is not in the chain leaves
	/// the chain unchanged, and only the last matching registration is removed.
	/// </summary>
	private void RemoveContentChanged(Action<IPathBuilder4> handler)
	{
		Action<IPathBuilder4> current = contentChanged;

		Action<IPathBuilder4> previous;

		do
		{
			previous = current;

			Action<IPathBuilder4> reduced = (Action<IPathBuilder4>)Delegate.Remove(previous, handler);

			current = Interlocked.CompareExchange(ref contentChanged, reduced, previous);
		}

		while (current != previous);
	}

	public Element6 GetAnchorElement()
	{
		return anchorElement;
	}

	public virtual Alignment5 Background
	{
		get
		{
			return background;
		}
		set
		{
			background = value;
		}
	}

	public virtual float Opacity
	{
		get
		{
			return opacity;
		}
		set
		{
			opacity = value;
		}
	}

	public virtual float[] Weights
	{
		get
		{
			return weights;
		}
		set
		{
			weights = value;
		}
	}

	public virtual BorderStyle4 Border
	{
		get
		{
			return border;
		}
		set
		{
			border = value;
		}
	}

	public virtual float Width
	{
		get
		{
			return width;
		}
		set
		{
			width = value;
		}
	}

	public virtual float Height
	{
		get
		{
			return height;
		}
		set
		{
			height = value;
		}
	}

	public virtual IPaint StartPoint
	{
		get
		{
			return startPoint;
		}
		set
		{
			startPoint = value;
		}
	}

	public virtual IPaint EndPoint
	{
		get
		{
			return endPoint;
		}
		set
		{
			endPoint = value;
		}
	}

	public virtual IFontMetrics2 Alignment
	{
		get
		{
			return alignment;
		}
		set
		{
			alignment = value;
		}
	}

	public virtual float Rotation
	{
		get
		{
			return rotation;
		}
		set
		{
			rotation = value;
		}
	}

	public virtual FontStyle3 Transform
	{
		get
		{
			return transform;
		}
		set
		{
			transform = value;
		}
	}

	public virtual float Spacing
	{
		get
		{
			return spacing;
		}
		set
		{
			spacing = value;
		}
	}

	public virtual IPathBuilder4 Content
	{
		get
		{
			return content;
		}
		set
		{
			// Handlers fire on every assignment, including null or the same value.
			content = value;

			RaiseContentChanged(content);
		}
	}

	public virtual ItemHolder4 Options
	{
		get
		{
			return options;
		}
	}

	private void SetOptions(ItemHolder4 value)
	{
		options = value;
	}

	internal IColorScheme GetOwner()
	{
		return owner;
	}

	internal void SetOwner(IColorScheme value)
	{
		owner = value;
	}

	object ICloneable.Clone()
	{
		return DeepCopy();
	}

	/// <summary>
	/// When there is no content yet, the argument is cloned rather than stored, so later appends do
	/// not alter the caller's path. Otherwise the path is appended onto the existing content in
	/// place.
	/// </summary>
	public virtual void AppendContent(IPathBuilder4 path)
	{
		if (content != null)
			content.AppendPath(path);
		else
			content = path.Clone();

		RaiseContentChanged(content);
	}

	public virtual ElementState DeepCopy()
	{
		// MemberwiseClone is shallow, so the weights array, paints, border, owner, template,
		// anchor and handler chain stay shared with the original. Only content and options are
		// replaced below.
		ElementState copy = (ElementState)MemberwiseClone();

		if (Content != null)
			copy.content = Content.Clone();

		copy.SetOptions(Options.Clone());

		return copy;
	}

	private void RaiseContentChanged(IPathBuilder4 path)
	{
		// Reading the field once into a local stops a concurrent removal from nulling it between
		// the check and the call.
		var handler = contentChanged;

		if (handler != null)
			handler(path);
	}

	internal static class ElementStateExtensions
	{
		public static void AttachOwner(ElementState state, IColorScheme owner)
		{
			state.SetOwner(owner);
		}

		public static IColorScheme FindOwner(ElementState state)
		{
			return state.GetOwner();
		}

		public static void SetAnchorElement(ElementState state, Element6 element)
		{
			// A null state is ignored without error, unlike in the other helpers here.
			if (state == null)
				return;

			Element6 current = element;

			// Climbs from the given element toward the root for as long as the tag name contains
			// the decoded text, ignoring case. The first element without that text becomes the
			// anchor, or null if the climb runs past the root. A null TagName makes the comparison
			// false and ends the walk at that element.
			while (current != null)
			{
				if (!(current.TagName?.IndexOf(StringDecoder2.GetString(1580289953), StringComparison.OrdinalIgnoreCase) >= 0))
					break;

				current = current.ParentElement;
			}

			state.anchorElement = current;
		}

		public static Element6 ReadAnchorElement(ElementState state)
		{
			return state.anchorElement;
		}

		public static void SetTemplate(ElementState state, BindingTemplate template)
		{
			state.template = template;
		}

		public static BindingTemplate GetTemplate(ElementState state)
		{
			return state.template;
		}

		public static void AddChangedHandler(ElementState state, Action<IPathBuilder4> handler)
		{
			state.AddContentChanged(handler);
		}

		public static void RemoveChangedHandler(ElementState state, Action<IPathBuilder4> handler)
		{
			state.RemoveContentChanged(handler);
		}
	}
}
