internal abstract partial class ElementHolder : OpacityElement, IVisitor6
{
	internal override void LoadFromXml(System.Xml.XmlElement element)
	{
		// The child is read from the element under its key before the base class loads its own
		// part.
		Serializer.Registry.LoadChild(this, element, ref child, StringTable5.Lookup(-845081863));
		base.LoadFromXml(element);
	}

	internal override void Accept(IVisitor visitor)
	{
		// The child is visited first, then the holder's base; a null child is skipped.
		child?.Accept(visitor);
		base.Accept(visitor);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetChild(ChildElement value)
	{
		Serializer.Registry.SetChild(this, ref child, StringTable5.Lookup(-845081863), value);
	}

	internal override void CopyFrom(DocumentNode2 source)
	{
		ElementHolder holder = (ElementHolder)(object)source;
		// Passes the source's child as is, including null, whereas CopyFromIfSet passes a Clone.
		SetChild(holder.GetChild());
	}

	internal override void CopyFromIfSet(DocumentNode2 source)
	{
		ElementHolder holder = (ElementHolder)(object)source;
		// When the source has no child, the current child is left in place.
		if (holder.GetChild() != null)
		{
			SetChild(holder.GetChild().Clone());
		}
	}

	internal override void Reset()
	{
		child?.Reset();
		base.Reset();
	}
}
