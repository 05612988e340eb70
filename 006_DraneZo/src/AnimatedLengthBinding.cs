/// <summary>
/// Exposes an animated length to scripts with a writable base value and a read-only animated value,
/// each read as null or as the FormInfo wrapped with the current context.
/// </summary>
internal sealed class AnimatedLengthBinding : StylePropertyGroupBase<AnimatedLength>
{
	public override string TypeName
	{
		get
		{
			return ResourceStrings.GetString(990676041);
		}
	}
	protected override void DefineMembers(PropertyCollectionBase<AnimatedLength>.PropertyRegistrar builder)
	{
		builder.AddProperty(ResourceStrings.GetString(990676128), ValueKind.ReadWrite, new PropertyGetter<AnimatedLength, CssValue>(GetBaseVal), new PropertySetter<AnimatedLength, CssValue>(SetBaseVal));
		builder.AddProperty(ResourceStrings.GetString(990676118), ValueKind.Readable, new PropertyGetter<AnimatedLength, CssValue>(GetAnimVal), null);
	}
	private CssValue GetBaseVal(AnimatedLength length)
	{
		FormInfo baseVal = length.BaseVal;
		if (baseVal == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(baseVal, GetContext()).CreateResult();
	}
	private void SetBaseVal(AnimatedLength length, CssValue value)
	{
		// The setter takes the script value's object as a UnitValue and throws
		// InvalidCastException for any other type, and no setter is registered for the animated
		// value.
		length.BaseVal = (UnitValue)value.GetObject();
	}
	private CssValue GetAnimVal(AnimatedLength length)
	{
		FormInfo animVal = length.AnimVal;
		if (animVal == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(animVal, GetContext()).CreateResult();
	}
}
