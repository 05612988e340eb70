/// <summary>
/// Wraps content under a tag class and number, explicit unless a constructor says otherwise, and
/// builds readers and iterators by opening the source. Both reader methods ignore the encoding
/// argument and always use 3. When the value is not single, the opened object builds the output
/// itself from the tag pair. Otherwise its template or descriptor is wrapped in a TaggedValueWriter
/// or SortableCmapEntry carrying that pair. CreateReader and CreateIterator pass Rows() and
/// Columns() as the pair, while the Range variants take it from the caller. CreateSubrange rebuilds
/// with the same ValueKind and Source under a new tag.
/// </summary>
internal class TaggedObject : CellRangeExpression
{
	public TaggedObject(int tagNo, WritableContent content)
		: base(true, tagNo, content)
	{
	}

	public TaggedObject(int tagClass, int tagNo, WritableContent content)
		: base(true, tagClass, tagNo, content)
	{
	}

	public TaggedObject(bool isExplicit, int tagNo, WritableContent content)
		: base(isExplicit, tagNo, content)
	{
	}

	public TaggedObject(bool isExplicit, int tagClass, int tagNo, WritableContent content)
		: base(isExplicit, tagClass, tagNo, content)
	{
	}

	internal TaggedObject(int explicitness, int tagClass, int tagNo, WritableContent content)
		: base(explicitness, tagClass, tagNo, content)
	{
	}

	internal override IAppendable CreateReader(int encoding)
	{
		encoding = 3;
		BinaryObject binaryObject = GetSource().Open();
		if (!IsSingleValue())
		{
			return binaryObject.ResolveTemplateSpan(encoding, Rows(), Columns());
		}
		return new TaggedValueWriter(Rows(), Columns(), binaryObject.ResolveTemplate(encoding));
	}

	internal override IAppendable CreateRangeReader(int encoding, int tagClass, int tagNo)
	{
		encoding = 3;
		BinaryObject binaryObject = GetSource().Open();
		if (!IsSingleValue())
		{
			return binaryObject.ResolveTemplateSpan(encoding, tagClass, tagNo);
		}
		return new TaggedValueWriter(tagClass, tagNo, binaryObject.ResolveTemplate(encoding));
	}

	internal sealed override ComparableEntry CreateIterator()
	{
		BinaryObject binaryObject = GetSource().Open();
		if (!IsSingleValue())
		{
			return binaryObject.CreateDescriptorRange(Rows(), Columns());
		}
		return new SortableCmapEntry(Rows(), Columns(), binaryObject.CreateDescriptor());
	}

	internal sealed override ComparableEntry CreateRangeIterator(int tagClass, int tagNo)
	{
		BinaryObject binaryObject = GetSource().Open();
		if (!IsSingleValue())
		{
			return binaryObject.CreateDescriptorRange(tagClass, tagNo);
		}
		return new SortableCmapEntry(tagClass, tagNo, binaryObject.CreateDescriptor());
	}

	internal override Asn1Collection ConvertOperand(BinaryObject obj)
	{
		return new DerSequence((WritableContent)obj);
	}

	internal override CellRangeExpression CreateSubrange(int tagClass, int tagNo)
	{
		return new TaggedObject(ValueKind, tagClass, tagNo, Source);
	}
}
