/// <summary>
/// A LabeledIntToken built with fixed constructor arguments, whose TypeCode override returns 122.
/// </summary>
internal sealed class DefaultTypeCode : LabeledIntToken
{
	public DefaultTypeCode() : base(0, XMLNodeStrings.NODE_SHAPE, 1073742096)
	{
	}

	protected override byte TypeCode
	{
		get
		{
			return 122;
		}
	}
}
