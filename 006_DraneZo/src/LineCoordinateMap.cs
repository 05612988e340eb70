/// <summary>
/// Binds a CoordinatePair as six read-write float properties over X, Y, X1, Y1, X2 and Y2. Each
/// getter passes its field through ToValue, and each setter converts the raw binding value with
/// Convert.ChangeType before storing it. The X and Y names and the animated name use the same
/// string IDs as PositionMap.
/// </summary>
internal sealed class LineCoordinateMap : BindingBase<CoordinatePair>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string AttributeName()
	{
		return StringTable.GetString(-74637663);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string AnimatedName()
	{
		return StringTable.GetString(-74637474);
	}

	protected override void MapCoordinates(BindingContext<CoordinatePair>.PropertyBuilder builder)
	{
		builder.AddProperty(StringTable.GetString(-74897088), ValueKind.ReadWrite, (CoordinatePair pair) => ToValue(pair.X), delegate(CoordinatePair pair, BindingValue bindingValue)
		{
			// A raw double is narrowed to float here and loses precision beyond about seven
			// significant digits. A non-numeric string throws FormatException.
			pair.X = (float)(System.Convert.ChangeType(bindingValue.GetRawValue(), typeof(float)));
		});
		builder.AddProperty(StringTable.GetString(-74897035), ValueKind.ReadWrite, (CoordinatePair pair) => ToValue(pair.Y), delegate(CoordinatePair pair, BindingValue bindingValue)
		{
			pair.Y = (float)(System.Convert.ChangeType(bindingValue.GetRawValue(), typeof(float)));
		});
		// The numbered pairs follow the X and Y pattern, and each setter writes only its own
		// field, so one endpoint can change without touching the others.
		builder.AddProperty(StringTable.GetString(-74619302), ValueKind.ReadWrite, (CoordinatePair pair) => ToValue(pair.X1), delegate(CoordinatePair pair, BindingValue bindingValue)
		{
			pair.X1 = (float)(System.Convert.ChangeType(bindingValue.GetRawValue(), typeof(float)));
		});
		builder.AddProperty(StringTable.GetString(-74619309), ValueKind.ReadWrite, (CoordinatePair pair) => ToValue(pair.Y1), delegate(CoordinatePair pair, BindingValue bindingValue)
		{
			pair.Y1 = (float)(System.Convert.ChangeType(bindingValue.GetRawValue(), typeof(float)));
		});
		builder.AddProperty(StringTable.GetString(-74890032), ValueKind.ReadWrite, (CoordinatePair pair) => ToValue(pair.X2), delegate(CoordinatePair pair, BindingValue bindingValue)
		{
			pair.X2 = (float)(System.Convert.ChangeType(bindingValue.GetRawValue(), typeof(float)));
		});
		builder.AddProperty(StringTable.GetString(-74619320), ValueKind.ReadWrite, (CoordinatePair pair) => ToValue(pair.Y2), delegate(CoordinatePair pair, BindingValue bindingValue)
		{
			pair.Y2 = (float)(System.Convert.ChangeType(bindingValue.GetRawValue(), typeof(float)));
		});
	}
}
