/// <summary>
/// Binds PositionElement2 as two read-write float properties, X and Y, using the same name IDs and
/// animated name as LineCoordinateMap. Getters go through ToValue, and setters convert the raw
/// value with Convert.ChangeType, so an integer 3 is stored as 3.0f and a value that cannot be
/// converted throws.
/// </summary>
internal sealed class PositionMap : BindingBase<PositionElement2>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string AttributeName()
	{
		return StringTable.GetString(-74641003);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string AnimatedName()
	{
		return StringTable.GetString(-74637474);
	}

	protected override void MapPosition(BindingContext<PositionElement2>.PropertyBuilder builder)
	{
		builder.AddProperty(StringTable.GetString(-74897088), ValueKind.ReadWrite, (PositionElement2 element) => ToValue(element.X), delegate(PositionElement2 element, BindingValue bindingValue)
		{
			element.X = (float)(System.Convert.ChangeType(bindingValue.GetRawValue(), typeof(float)));
		});
		builder.AddProperty(StringTable.GetString(-74897035), ValueKind.ReadWrite, (PositionElement2 element) => ToValue(element.Y), delegate(PositionElement2 element, BindingValue bindingValue)
		{
			element.Y = (float)(System.Convert.ChangeType(bindingValue.GetRawValue(), typeof(float)));
		});
	}
}
