/// <summary>
/// Wraps one of three alternatives with a tag number: 0 for an EncryptedKey, 1 for a BodyBlock and
/// 2 for a value that amz.upj builds from a bool. FromValue rebuilds a wrapper from generic
/// content. Open yields a TaggedObject carrying the tag and the inner value, with false as its
/// first argument.
/// </summary>
internal sealed class TaggedObjectWrapper : WritableContent, IAsn1Choice
{
	private readonly int tagNumber;
	private readonly WritableContent innerValue;
	private TaggedObjectWrapper(int tag, WritableContent value)
	{
		tagNumber = tag;
		innerValue = value ?? throw new System.ArgumentNullException(StringTable.xjd(-301988360));
	}
	public TaggedObjectWrapper(EncryptedKey key)
		: this(0, (WritableContent)key)
	{
	}
	public TaggedObjectWrapper(BodyBlock block)
		: this(1, (WritableContent)block)
	{
	}
	public TaggedObjectWrapper(bool flag)
		: this(2, (WritableContent)amz.upj(flag))
	{
	}
	/// <summary>
	/// An existing wrapper is returned as the same instance. Otherwise the tag comes from Columns()
	/// of the strict CellRangeExpression. Null is returned when that conversion or ResolveContent
	/// fails, so callers must check for it.
	/// </summary>
	public static TaggedObjectWrapper FromValue(WritableContent value)
	{
		if (value == null)
		{
			throw new System.ArgumentNullException(StringTable.xjd(-301988363));
		}
		if (value is TaggedObjectWrapper wrapper)
		{
			return wrapper;
		}
		CellRangeExpression tagged = CellRangeExpression.FromSourceStrict(value);
		if (tagged != null)
		{
			WritableContent content = ResolveContent(tagged);
			if (content != null)
			{
				return new TaggedObjectWrapper(tagged.Columns(), content);
			}
		}
		return null;
	}
	private static WritableContent ResolveContent(CellRangeExpression tagged)
	{
		// Only IsAllRows() values whose Columns() is 0, 1 or 2 resolve; any other case returns
		// null.
		if (tagged.IsAllRows())
		{
			switch (tagged.Columns())
			{
			case 0:
				return EncryptedKey.bosv(tagged, true);
			case 1:
				return BodyBlock.anng(tagged, false);
			case 2:
				return amz.upk(tagged, false);
			}
		}
		return null;
	}
	public int GetTagNumber()
	{
		return tagNumber;
	}
	public WritableContent GetInnerValue()
	{
		return innerValue;
	}
	public override BinaryObject Open()
	{
		return new TaggedObject(false, tagNumber, innerValue);
	}
}
