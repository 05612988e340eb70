internal sealed partial class ContainerShape : wdj
{
	/// <summary>
	/// A null child is rejected with ArgumentException before any holder exists; otherwise
	/// SetChildCore creates the single holder that wraps the child.
	/// </summary>
	internal ContainerShape(PageContext root, BaseShape child, System.Drawing.RectangleF leftBounds, System.Drawing.RectangleF rightBounds)
		: base(root, leftBounds, rightBounds)
	{
		EnsureNotNull(child);
		SetChildCore(child);
	}

	internal override void ReadXml(System.Xml.XmlElement element)
	{
		// The children collection is read under the same key that AttachHolder uses, and this
		// happens before base.ReadXml.
		emmu.gdxf.arei<wca>(this, element, ref children, StringTable.foup(619090848));
		base.ReadXml(element);
	}

	internal override void Accept(ShapeVisitor builder)
	{
		// A visitor sees an opening call, then the children, then a closing call, so it can pair
		// the two calls around the nested content.
		builder.__n94c7058c7da936229dddd1b3(this);
		this.VisitChildren(builder);
		builder.__n24ad5a54c31891baefc38c58(this);
	}

	internal override void VisitChildren(ShapeVisitor builder)
	{
		children.afhr(builder);
		base.VisitChildren(builder);
	}

	private void AttachHolder(wca v)
	{
		// A holder with no shape inside is refused with the same ArgumentException as a null
		// child, then the holder is added to children under the key ReadXml reads.
		EnsureNotNull(v.fpqc());
		emmu.gdxf.arel<wca>(this, ref children, StringTable.foup(619090848), v);
	}

	public BaseShape GetChild()
	{
		// Returns null when no holder has been attached yet instead of throwing.
		return cukn() != null ? cukn().fpqc() : null;
	}

	private void SetChildCore(BaseShape v)
	{
		EnsureNotNull(v);
		// The first assignment wraps v in a new holder; later ones replace the shape inside that
		// holder, so this path never adds a second holder.
		if (cukn() == null)
		{
			AttachHolder(new wca(v, emmu));
		}
		else
		{
			cukn().fpqd(v);
		}
	}

	public void AssignChild(BaseShape v)
	{
		SetChildCore(v);
	}

	internal override void CheckChild()
	{
		// Reads the holder without a null check, so a holder must already exist, as the public
		// constructor ensures.
		EnsureNotNull(cukn().fpqc());
		base.CheckChild();
	}

	private void EnsureNotNull(BaseShape v)
	{
		if (v == null)
		{
			throw new System.ArgumentException(string.Format(StringTable.foup(619109963), StringTable.foup(619090848), StringTable.foup(619307665)));
		}
	}

	internal override void SetEnabled(bool cloneTag = true)
	{
		// Without a holder this does nothing, and it never calls the base method.
		if (cukn() != null)
		{
			cukn().__ne65c3cc8ad35778a454dc22f(cloneTag);
		}
	}

	/// <summary>
	/// Only a ChangeNotice is told about the style change; base.ApplyStyle gets the given shape
	/// whatever its type.
	/// </summary>
	internal override void ApplyStyle(rup otherShape)
	{
		ChangeNotice other = otherShape as ChangeNotice;

		if (other != null)
		{
			other.blcf(ChangeKind.Style);
		}

		base.ApplyStyle(otherShape);
	}

	public ContainerShape CloneNode()
	{
		ContainerShape newShape = (ContainerShape)__n8a01598f886420f771a285e5(true, emmu);
		return newShape;
	}

	internal override AnchorBase Clone(bool CloneContents, PageContext newRoot)
	{
		emne();
		// With CloneContents, MergeFrom gives the clone its own copy of the child; otherwise
		// CopyFrom stores the very same child reference. A sample with no child makes CopyFrom
		// throw ArgumentException through SetChildCore.
		ContainerShape ret = new ContainerShape(newRoot);
		if (CloneContents)
		{
			ret.MergeFrom(this);
		}
		else
		{
			ret.CopyFrom(this);
		}

		ret.__n163176cc1d5bc2d6fa5ab37f(this);
		return ret;
	}

	internal override void CopyFrom(AnchorBase sample)
	{
		ContainerShape sampleShape = (ContainerShape)sample;
		SetChildCore(sampleShape.GetChild());
		base.CopyFrom(sample);
	}

	internal override void MergeFrom(AnchorBase sample)
	{
		ContainerShape sampleShape = (ContainerShape)sample;
		if (sampleShape.GetChild() != null)
		{
			// A sample without a child leaves this shape's child unchanged; otherwise a separate
			// copy of the child is made and cast to BaseShape.
			SetChildCore((BaseShape)sampleShape.GetChild().__n8a01598f886420f771a285e5(true, emmu, (ReportElementBase)null, -1));
		}

		base.MergeFrom(sampleShape);
	}

	internal override void __neadaffd5c94f0c07506273bd()
	{
		// The children collection is handled before the base step runs.
		children.afht();
		base.__neadaffd5c94f0c07506273bd();
	}
}
