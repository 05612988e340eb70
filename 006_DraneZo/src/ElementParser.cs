/*
 * Reads a layout element from an XML reader into either a LayoutBox4 or a TransformedRect. Both
 * public methods return null unless the current element has the expected local name. They then
 * store the reader in a field, which the private helpers use to walk the children until the
 * closing tag. Common attributes come from the element itself. Position and extent children apply
 * to both types, while scale and origin children apply only to TransformedRect.
 */
#pragma warning disable CS1574,CS1584
internal sealed class ElementParser : IRuleResolver
{
	private XmlReaderWrapper reader;

	public TransformedRect Resolve(XmlReaderWrapper A_1)
	{
		if (A_1.GetLocalName() != StringTable5.Lookup(-845109195))
		{
			return null;
		}
		// The field is replaced on each call, so the helpers always read from the most recently
		// passed reader.
		this.reader = A_1;
		TransformedRect rect = new TransformedRect();
		this.ReadTransformedRect(rect);
		return rect;
	}

	public LayoutBox4 ResolveAll(XmlReaderWrapper A_1)
	{
		if (A_1.GetLocalName() != StringTable5.Lookup(-845109195))
		{
			return null;
		}
		this.reader = A_1;
		LayoutBox4 box = new LayoutBox4();
		this.ReadLayoutBox(box);
		return box;
	}

	private void ReadTransformedRect(TransformedRect A_1)
	{
		// TransformedRect is passed where LayoutBox4 is expected, so it must derive from it.
		this.ReadCommonAttributes(A_1);
		while (this.reader.AdvanceToEnd(StringTable5.Lookup(-845109195)))
		{
			string text2 = this.reader.GetLocalName();
			if (text2 == null)
			{
				this.reader.SkipCurrentElement();
				continue;
			}
			if (text2 == StringTable5.Lookup(-845107341))
			{
				this.ReadPosition(A_1);
				continue;
			}
			if (text2 == StringTable5.Lookup(-844725061))
			{
				this.ReadExtent(A_1);
				continue;
			}
			if (text2 == StringTable5.Lookup(-844392622))
			{
				// Scale reads the same attribute names as ReadPosition, and origin reads the same
				// names as ReadExtent; a missing attribute gives 0.0.
				A_1.SetScaleX(this.reader.GetDoubleAttribute(StringTable5.Lookup(-844957284), 0.0));
				A_1.SetScaleY(this.reader.GetDoubleAttribute(StringTable5.Lookup(-844683427), 0.0));
			}
			else if (text2 == StringTable5.Lookup(-845003820))
			{
				A_1.SetOriginX(this.reader.GetDoubleAttribute(StringTable5.Lookup(-844726322), 0.0));
				A_1.SetOriginY(this.reader.GetDoubleAttribute(StringTable5.Lookup(-844726311), 0.0));
			}
			else
			{
				// Unknown children are skipped, so the loop resumes at the next sibling.
				this.reader.SkipCurrentElement();
			}
		}
	}

	private void ReadLayoutBox(LayoutBox4 A_1)
	{
		this.ReadCommonAttributes(A_1);
		while (this.reader.AdvanceToEnd(StringTable5.Lookup(-845109195)))
		{
			string text2 = this.reader.GetLocalName();
			if (text2 == null)
			{
				this.reader.SkipCurrentElement();
				continue;
			}
			if (text2 == StringTable5.Lookup(-845107341))
			{
				this.ReadPosition(A_1);
			}
			else if (text2 == StringTable5.Lookup(-844725061))
			{
				this.ReadExtent(A_1);
			}
			else
			{
				this.reader.SkipCurrentElement();
			}
		}
	}

	private void ReadCommonAttributes(LayoutBox4 A_1)
	{
		A_1.SetPrimaryFlag(this.reader.GetBoolAttribute(StringTable5.Lookup(-844392602), false));
		A_1.SetSecondaryFlag(this.reader.GetBoolAttribute(StringTable5.Lookup(-844392598), false));
		// A missing rotation attribute gives an angle of 0, and missing flags give false.
		A_1.SetRotation(Angle.Create(this.reader.GetDoubleAttribute(StringTable5.Lookup(-844395504), 0.0)));
	}

	private void ReadExtent(LayoutBox4 A_1)
	{
		A_1.SetExtentX(this.reader.GetDoubleAttribute(StringTable5.Lookup(-844726322), 0.0));
		A_1.SetExtentY(this.reader.GetDoubleAttribute(StringTable5.Lookup(-844726311), 0.0));
	}

	private void ReadPosition(LayoutBox4 A_1)
	{
		A_1.SetPositionX(this.reader.GetDoubleAttribute(StringTable5.Lookup(-844957284), 0.0));
		A_1.SetPositionY(this.reader.GetDoubleAttribute(StringTable5.Lookup(-844683427), 0.0));
	}
}
