/// <summary>
/// Exposes the X value of an ahw object as one read-write binding. Reads box the value, and writes
/// convert the incoming value to float.
/// </summary>
internal sealed class XCoordinateMap : BindingBase<ahw>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string MappingName()
	{
		return StringTable.xmn(-74641093);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string TargetName()
	{
		return StringTable.xmn(-74637474);
	}

	protected override void MapProperties(BindingContext<ahw>.PropertyBuilder generator)
	{
		generator.fazh(StringTable.xmn(-74897088), ValueKind.ReadWrite, new System.Func<ahw, BindingValue>(this.GetX), new System.Action<ahw, BindingValue>(this.SetX));
	}

	private BindingValue GetX(ahw root)
	{
		return this.fazb((object)root.X);
	}

	private void SetX(ahw root, BindingValue value)
	{
		// A string such as "2.5" is parsed with the current culture, and null throws
		// InvalidCastException.
		root.X = (float)System.Convert.ChangeType(value.abdk(), typeof(float));
	}
}
