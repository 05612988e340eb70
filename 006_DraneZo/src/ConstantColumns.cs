/// <summary>
/// Exposes a ValueSource to a script as three named constants with the values 0, 1 and 2,
/// registered through elge. It also exposes one read-only value, which is read through dinh and
/// passed to elfy.
/// </summary>
internal sealed class ConstantColumns : StylePropertyGroupBase<ValueSource>
{
	public override string DisplayName()
	{
		return ResourceStrings.yfi(990682798);
	}

	protected override void BuildColumns(PropertyCollectionBase<ValueSource>.PropertyRegistrar registrar)
	{
		registrar.elge(ResourceStrings.yfi(990682777), ecta(0.0));
		registrar.elge(ResourceStrings.yfi(990682866), ecta(1.0));
		registrar.elge(ResourceStrings.yfi(990682838), ecta(2.0));
		registrar.elgc(ResourceStrings.yfi(990435059), ValueKind.ReadOnly, new PropertyGetter<ValueSource, CssValue>(GetValue), null);
	}

	private CssValue GetValue(ValueSource source)
	{
		return elfy(source.dinh());
	}
}
