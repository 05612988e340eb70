internal sealed partial class CurveShape : NodeCollectionBase<PathResult> {
	/// <summary>
	/// Builds a shape at the given point with the given fill. It starts as default and not hidden.
	/// Every entry is appended to the item list in order, so an empty list leaves the shape with no
	/// items.
	/// </summary>
	internal CurveShape(PageContext context, global::System.Drawing.PointF point, global::System.Collections.Generic.List<PathResult> entries,
		bool filled = false) : base(context) {
		isFilled = false;
		isDefault = true;
		isHidden = false;
		location = point;
		isFilled = filled;
		foreach (PathResult entry in entries)
			GetItems()
				.Add(entry);
	}

	/// <summary>
	/// Chains to the context-only constructor for the default flags, then sets location and fill.
	/// No items are added.
	/// </summary>
	internal CurveShape(PageContext context, global::System.Drawing.PointF point, bool filled = false) : this(context) {
		location = point;
		isFilled = filled;
	}

	internal CurveShape(PageContext context) : base(context) {
		isFilled = false;
		isDefault = true;
		isHidden = false;
	}

	/// <summary>
	/// Reads the fill flag (false when absent), the location and the default flag. It then creates
	/// one object per recognised child element, and each of those constructors receives this shape.
	/// An element child with any other name stops reading with ArgumentException.
	/// </summary>
	internal override void ReadXml(global::System.Xml.XmlElement element) {
		isFilled = ElementFactory.ReadBool(element, StringTable.Get(619106615), false);
		location = ElementFactory.ReadPoint(element, StringTable.Get(619313673), true);
		string defaultText = ElementFactory.ReadString(element, StringTable.Get(619106566), false);
		// A missing or empty default attribute counts as default, as does text equal to one
		// particular string-table value. Any other text makes the shape non-default.
		isDefault = string.IsNullOrEmpty(defaultText) || defaultText == StringTable.Get(619596592);
		var    children    = element.ChildNodes;
		global::System.Xml.XmlElement  child;
		string childName;
		foreach (global::System.Xml.XmlNode node in children) {
			child = node as global::System.Xml.XmlElement;
			// Non-element children, such as text or a comment, are skipped and reading
			// continues with later children.
			if (child == null) continue;
			childName = child.Name;
			if (childName == StringTable.Get(619106581)) {
				new ShapeElement(child, this);
				continue;
			}

			if (childName == StringTable.Get(619110076)) {
				new CopyableNode(child, this);
				continue;
			}

			if (childName == StringTable.Get(619110018)) {
				new CloneableNode2(child, this);
				continue;
			}

			if (childName == StringTable.Get(619109994)) {
				new CloneableNode(child, this);
				continue;
			}

			// The message is formatted from a string-table template, filled with the parent
			// element's name and a second string-table entry.
			throw new global::System.ArgumentException(string.Format(StringTable.Get(619090495),
				element.Name, StringTable.Get(619106598)));
		}
	}

	/// <summary>
	/// Children are visited only when BeginVisit returns true, and EndVisit is called only in that
	/// case.
	/// </summary>
	internal override void AcceptVisitor(ShapeVisitor visitor) {
		if (visitor.BeginVisit(this)) {
			base.AcceptVisitor(visitor);
			visitor.EndVisit(this);
		}
	}

	/// <summary>
	/// Calls EnsureLoaded before returning the items, so the list returned reflects loaded content.
	/// </summary>
	public global::System.Collections.Generic.List<PathResult> GetEntries() {
		EnsureLoaded();
		global::System.Collections.Generic.List<PathResult> entries = GetItems();
		return entries;
	}

	public bool IsFilled() {
		return isFilled;
	}

	public void SetFilled(bool value) {
		isFilled = value;
	}

	internal bool IsHidden() {
		return isHidden;
	}

	internal void SetHidden(bool value) {
		isHidden = value;
	}

	public global::System.Drawing.PointF GetLocation() {
		return location;
	}

	public void SetLocation(global::System.Drawing.PointF value) {
		location = value;
	}

	public bool IsDefault() {
		return isDefault;
	}

	public void SetDefault(bool value) {
		isDefault = value;
	}

	public CurveShape CloneShape() {
		// Makes a deep clone within this shape's own page context.
		CurveShape clone = (CurveShape)Clone(true, pageContext);
		return clone;
	}

	/// <summary>
	/// Loads items before copying so the clone receives them. CopyFrom copies fill, location,
	/// default and hidden, and CopyItems copies the entries. The deep flag is not read here.
	/// </summary>
	internal override AnchorBase CreateClone(bool deep, PageContext context) {
		EnsureLoaded();
		CurveShape    clone = new CurveShape(context);
		clone.CopyFrom(this);
		clone.CopyItems(this);
		AnchorBase result = clone;
		return result;
	}

	internal override void CopyFrom(AnchorBase source) {
		// A source of any other AnchorBase type makes this cast throw InvalidCastException.
		CurveShape other = (CurveShape)source;
		isFilled = other.isFilled;
		location = other.location;
		isDefault = other.isDefault;
		isHidden = other.isHidden;
	}
}
