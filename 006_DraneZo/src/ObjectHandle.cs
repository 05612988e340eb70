/*
 * Holds a Paint for a tree node. The Paint is set from a constructor argument, an XML attribute or
 * SetValue. It is checked for disposal on access and revalidation and disposed on Reset. Clones
 * either share it or get their own copy.
 */
using System;
using System.Xml;

internal sealed partial class ObjectHandle : Fraction
{
	internal ObjectHandle(ResourceRegistry4 registry, Paint value)
		: base(registry)
	{
		// A null paint is rejected with an ArgumentException, and a non-null one is stored through
		// CopyPaint.
		if (((value != null) ? 1 : 0) == 0)
		{
			throw new ArgumentException(string.Format(StringDecoder2.GetString(1581240350), StringDecoder2.GetString(1580723133), StringDecoder2.GetString(1580252869)));
		}
		this.paint = CopyPaint(value);
	}

	internal override void LoadFromXml(XmlElement element)
	{
		this.paint = Paint.Parse(context3, SvgParser.GetStringAttribute(element, StringDecoder2.GetString(1580723133), true));
		base.LoadFromXml(element);
	}

	internal override void Accept(ContentVisitorBase visitor)
	{
		visitor.OnMarkedContent(this);
	}

	public Paint GetValue2()
	{
		EnsureValid();
		this.paint.ThrowIfDisposed();
		return this.paint;
	}

	public void SetValue(Paint value)
	{
		EnsureValid();
		value.ThrowIfDisposed();
		this.paint = value;
	}

	internal override void Revalidate()
	{
		this.GetValue2();
		base.Revalidate();
	}

	public ObjectHandle CloneHandle()
	{
		return (ObjectHandle)CreateChild(true, context3);
	}

	internal override TreeNode4 CreateChild(bool deep, ResourceRegistry4 registry)
	{
		EnsureValid();
		ObjectHandle handle = new ObjectHandle(registry);
		// A deep clone gets its own copy through OnChildRemoved, while a shallow clone shares the
		// same Paint instance through OnChildAdded.
		if (deep)
		{
			handle.OnChildRemoved(this);
		}
		else
		{
			handle.OnChildAdded(this);
		}
		handle.AddChild(this);
		return handle;
	}

	internal override void OnChildAdded(TreeNode4 node)
	{
		this.paint = ((ObjectHandle)node).paint;
	}

	internal override void OnChildRemoved(TreeNode4 node)
	{
		ObjectHandle source = (ObjectHandle)node;
		// Paints other than ColorSource are cloned, and a ColorSource goes through CopyPaint after
		// GetValue2 checks it.
		bool num = !(source.paint is ColorSource);
		if (num)
		{
			this.paint = source.paint.Clone();
		}
		else
		{
			this.paint = this.CopyPaint(source.GetValue2());
		}
	}

	internal override void Reset()
	{
		// Shallow clones share this Paint, so disposing it here affects them too.
		this.paint.Dispose();
		base.Reset();
	}
}
