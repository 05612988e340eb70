/*
 * Holds an element's scalar settings plus references to Paint, Mask and PathShape elements, which
 * are resolved and stored through Document.ekdy. LoadFromXml fills the fields from XML attributes
 * and from a parts string, and JoinParts rebuilds that string. Draw wraps Release in two visitor
 * calls, and Release visits the overlay before the children. Duplicate builds a new node and may
 * insert it into a container. It then copies either deep content or shared references, and finally
 * the plain fields.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Xml;

internal sealed partial class SceneNode : IElement, IStylable, IPathOwner, IVisitable, IDeepCopyable
{
	/// <summary>
	/// Stores the given values directly; scale starts at 1, and depth, label, visibility and kind
	/// keep their defaults.
	/// </summary>
	internal SceneNode(Document2 doc, lid annotation, float borderWidth, float posX, float posY, string maxLen) : base(doc)
	{
        scale = 1;
		this.location = annotation;
		this.weight = borderWidth;
		this.minScale = posX;
		this.maxScale = posY;
		this.partSpec = maxLen;
	}

	/// <summary>
	/// Duplicate uses this constructor with a null location, which the copy steps then overwrite.
	/// </summary>
	internal SceneNode(Document2 doc, lid annotation) : base(doc)
	{
        scale = 1;
		location = annotation;
	}

    internal override void LoadFromXml(XmlElement node)
	{
		// The value is cast to int, so a fractional depth is truncated toward zero.
		depth = (int)AttributeReader.cyqd(node, StringPool.aabf(-969186618), false);

		// emex gets the children field by ref, so it can assign the field while reading the node.
		Document.ekdy.emex<Paint>(this, node, ref children, StringPool.aabf(-969241169));
		weight = AttributeReader.cyqd(node, StringPool.aabf(-969241168), true);
		label = AttributeReader.cyqf(node, StringPool.aabf(-969241270), true);
		minScale = AttributeReader.cyqd(node, StringPool.aabf(-969241089), true);
		maxScale = AttributeReader.cyqd(node, StringPool.aabf(-969241203), true);
		isVisible = AttributeReader.cyqh(node, StringPool.aabf(-969186602), false);
		// Parsed parts are added to the list that GetParts returns, keyed by their position in the
		// string.
		ParseParts(AttributeReader.cyqf(node, StringPool.aabf(-969347051), false));
		partSpec = AttributeReader.cyqg(node, StringPool.aabf(-969241197), false);
		kind = AttributeReader.cyqi<ezq>(node, StringPool.aabf(-969241256), false);
        scale = AttributeReader.cyqd(node, StringPool.aabf(-969355782), false);
        // A scale read as 0 becomes 1, matching the constructors' default.
        scale = scale == 0 ? 1 : scale;
		Document.ekdy.emex<Paint>(this, node, ref overlay, StringPool.aabf(-969180517));
		base.LoadFromXml(node);
	}

	internal override void Draw(ElementVisitor state)
	{
		// Release runs between two visitor calls that both receive this node.
		state.__n89668d8e94f7dfa306058940(this);
		this.Release(state);
		state.__ne48b2706588548c88d78eef9(this);
	}

	/// <summary>
	/// Visits the overlay, then the children, then the base class; a null reference is skipped.
	/// </summary>
	internal override void Release(ElementVisitor state)
	{
		if (this.overlay != null)
			this.overlay.akvd(state);
		if (this.children != null)
			this.children.akvd(state);
		base.Release(state);
    }
	
	/// <summary>
	/// Does nothing for this node; SetParent is what stores the parent.
	/// </summary>
	internal override void AttachTo(IElement container, bool recursive=true)
	{
	}

	internal override void Prepare(bool create = true)
	{
		// Calls the children and overlay getters before base preparation; their return values are
		// not used here.
		this.GetChildren();
		this.GetOverlay();
		base.Prepare(create);
	}
	
	public int GetDepth()
	{
		return this.depth;
	}

	public void SetDepth(int value)
	{
		this.depth = value;
	}
	
	/// <summary>
	/// Resolves the stored reference through Document.ekdy instead of returning the field itself.
	/// </summary>
	public Paint GetChildren()
	{
		return this.Document.ekdy.emey<Paint>(this.children);
	}

    /// <summary>
    /// Uses the same pool name that LoadFromXml passes for the children attribute.
    /// </summary>
    public void SetChildren(Paint value)
	{
		this.Document.ekdy.emfa<Paint>(this, ref this.children, StringPool.aabf(-969241169), value);
	}
	
	public lid GetLocation()
	{
		return this.location;
	}
    internal void SetLocation(lid value)
	{
		this.location = value;
	}
	
	public float GetWeight()
	{
		return this.weight;
	}

	public void SetWeight(float value)
	{
		this.weight = value;
	}

    internal string GetLabel()
	{
        return this.label;
	}

    internal void SetLabel(string value)
	{
		this.label = value;
	}

	public float GetMinScale()
	{
		return this.minScale;
	}

	public void SetMinScale(float value)
	{
		this.minScale = value;
	}
	
	public float GetMaxScale()
	{
		return this.maxScale;
	}

	public void SetMaxScale(float value)
	{
		this.maxScale = value;
	}
	
	public bool GetVisible()
	{
		return this.isVisible;
	}

	public void SetVisible(bool value)
	{
		this.isVisible = value;
	}

	public string GetPartSpec()
	{
		return this.partSpec;
	}

	public void SetPartSpec(string value)
	{
		this.partSpec = value;
	}

    /// <summary>
    /// Creates the list on first use, so callers get an empty list rather than null.
    /// </summary>
    internal SortedList<int, nfl> GetParts()
	{
		if (this.parts == null)
			this.parts = new SortedList<int, nfl>();
        return this.parts;
	}

    internal void SetParts(SortedList<int, nfl> value)
	{
		this.parts = value;
	}

	/// <summary>
	/// Process the string and get all the parts
	/// </summary>
    internal void ParseParts(string s)
	{
        string[] fonts;
        // Only when s contains the pool string is it split on ';'; otherwise the whole string is
        // one part.
        if (s.Contains(StringPool.aabf(-969093815)))
            fonts = s.Split(new char[] { ';' });
        else
            fonts = new string[] { s };
		
		// Keys are piece positions, so if piece 1 of three gives null, the list holds keys 0 and
		// 2.
		for (int i = 0; i < fonts.Length; i++)
		{
            nfl font = nfl.dgiq(fonts[i]);
            if (font != null)
                GetParts().Add(i, font);
		}
    }

	/// <summary>
	/// Creates the string for saving the parts
	/// </summary>
    internal string JoinParts()
	{
		// A null or empty list gives an empty string.
		if(this.parts == null || this.parts.Count == 0)
			return String.Empty;

		var sb = new StringBuilder();
		// SortedList keeps its keys ascending, so the last key is the highest.
		int last = this.parts.Keys[this.parts.Count - 1];
		// Every position up to the highest key gets a ';', and missing keys leave gaps; keys 0 and
		// 2 give "A;;B;" before trimming.
		for (int i = 0; i <= last; i++)
		{
            if (this.parts.ContainsKey(i))
                sb.Append(this.parts[i].ToString());
            sb.Append(';');
		}
		
		// Trimming drops the trailing separators, so "A;;B;" becomes "A;;B".
		return sb.ToString().TrimEnd(';');
	}

	public ezq GetKind()
	{
		return this.kind;
	}

	public void SetKind(ezq value)
	{
		this.kind = value;
	}

    [System.Runtime.CompilerServices.SpecialName]
    public Mask GetClip()
    {
        return this.Document.ekdy.emey<Mask>(this.clip);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetClip(Mask value)
    {
        this.Document.ekdy.emfa<Mask>(this, ref this.clip, StringPool.aabf(-969345351), value);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public PathShape GetMask()
    {
        return this.Document.ekdy.emey<PathShape>(this.mask);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetMask(PathShape value)
    {
        this.Document.ekdy.emfa<PathShape>(this, ref this.mask, StringPool.aabf(-969345449), value);
    }

    public float GetScale()
    {
        return this.scale;
    }

    public void SetScale(float value)
    {
        this.scale = value;
    }

    public Paint GetOverlay()
    {
        return this.Document.ekdy.emey<Paint>(this.overlay);
    }

    public void SetOverlay(Paint value)
    {
        this.Document.ekdy.emfa<Paint>(this, ref this.overlay, StringPool.aabf(-969180517), value);
    }

	public Group GetParent()
	{
		return this.parent;
	}

    public void SetParent(Group value)
	{
		// cdfd is called while parent still holds the old value; the field is updated afterwards.
		this.cdfd(value);
		this.parent = value;
	}

    /// <summary>
    /// Makes a deep copy in the same document that is not placed in any container.
    /// </summary>
    public SceneNode Duplicate()
	{
        return (SceneNode)this.__n6554472e479db30f5939fa03(true, this.Document, null, -1);
	}

    internal override IElement Duplicate(bool copyContent, Document2 newDoc, IElement container, int index)
	{
		// The copy is inserted into the container before any content is copied.
		var copy = new SceneNode(newDoc, null);
		if (container != null)
		{
			// Index -1 goes through cdfi; any other index goes through cdfm.
			if (index == -1)
			{
				container.cdfi(copy);
			}
			else
			{
				container.cdfm(index, copy);
			}
		}
        // Deep mode duplicates each referenced element, while shallow mode shares the same
        // references.
        if (copyContent)
            copy.CopyContentFrom(this);
        else
            copy.CopyReferences(this);
        // Plain fields are copied in both modes, after the references.
        copy.CopyFieldsFrom(this);
		return copy;
	}

    internal override void CopyReferences(IElement original)
	{
		SceneNode src = (SceneNode)original;
		this.SetLocation(src.GetLocation());
		this.SetChildren(src.GetChildren());
		this.SetClip(src.GetClip());
        this.SetMask(src.GetMask());
		this.SetOverlay(src.GetOverlay());
    }

    internal override void CopyContentFrom(IElement original) {
        SceneNode src = (SceneNode)original;
        // Referenced elements are duplicated into this node's document; a null reference is
        // skipped, so the copy keeps null there.
        this.SetLocation(ObjectCopier.dnpo<lid>(this.Document, src.GetLocation()));
        if (src.GetChildren() != null)
            this.SetChildren((Paint)src.GetChildren().__n6554472e479db30f5939fa03(true, this.Document, null, -1));
        if (src.GetClip() != null)
            this.SetClip((Mask)src.GetClip().__n6554472e479db30f5939fa03(true, this.Document, null, -1));
        if (src.GetMask() != null)
            this.SetMask(src.GetMask().Clone());
        if (src.GetOverlay() != null)
            this.SetOverlay((Paint)src.GetOverlay().__n6554472e479db30f5939fa03(true, this.Document, null, -1));
    }

	internal override void CopyFieldsFrom(IElement original)
	{
		SceneNode src = (SceneNode)original;
		this.depth = src.depth;
		this.weight = src.weight;
		this.label = src.label;
		this.minScale = src.minScale;
		this.maxScale = src.maxScale;
		this.isVisible = src.isVisible;
		// Each part goes through dgip into a new list, so the nodes do not share the list. A
		// source without a list leaves this node's list unchanged.
		if (src.parts != null) {
			this.parts = new SortedList<int, nfl>();
            foreach (KeyValuePair<int, nfl> pair in src.parts)
            {
                this.parts.Add(pair.Key, pair.Value.dgip());
            }
		}
		this.partSpec = src.partSpec;
		this.kind = src.kind;
        this.scale = src.scale;
        // The base fields are copied last, after this node's own fields.
        base.CopyFieldsFrom(original);
    }
}
