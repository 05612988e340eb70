/// <summary>
/// Binds PointData.Y as one read-write property, reading it boxed and writing it through a
/// conversion to float.
/// </summary>
internal sealed class PointYMap : BindingBase<PointData>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string ElementName()
	{
		return StringTable.xmn(-74641083);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string NamespaceUri()
	{
		return StringTable.xmn(-74637474);
	}

	protected override void MapProperties(BindingContext<PointData>.PropertyBuilder builder)
	{
		builder.fazh(StringTable.xmn(-74897035), ValueKind.ReadWrite, GetY, SetY);
	}

	private BindingValue GetY(PointData point)
	{
		return fazb((object)point.Y);
	}

	private void SetY(PointData point, BindingValue value)
	{
		// Convert.ChangeType parses strings with the current culture and throws on null, because
		// float is a value type.
		point.Y = (float)System.Convert.ChangeType(value.abdk(), typeof(float));
	}
}
