/// <summary>
/// A keyword codec with seven registered shape kinds, reported under the ShapeKind code.
/// </summary>
internal sealed class ShapeKindRegistry : CodecBase
{
	private static Registry2<CssValue> ShapeKinds;

	/// <summary>
	/// Runs once per type, so the table is shared by every instance. Registration order follows the
	/// Value1 to Value7 defaults.
	/// </summary>
	static ShapeKindRegistry()
	{
		ShapeKinds = new Registry2<CssValue>();
		ShapeKinds.Register(StringTable5.Lookup(-844992000), Registry6.Defaults.Value1);
		ShapeKinds.Register(StringTable5.Lookup(-844704514), Registry6.Defaults.Value2);
		ShapeKinds.Register(StringTable5.Lookup(-844991982), Registry6.Defaults.Value3);
		ShapeKinds.Register(StringTable5.Lookup(-844991967), Registry6.Defaults.Value4);
		ShapeKinds.Register(StringTable5.Lookup(-844990823), Registry6.Defaults.Value5);
		ShapeKinds.Register(StringTable5.Lookup(-844991098), Registry6.Defaults.Value6);
		ShapeKinds.Register(StringTable5.Lookup(-844704639), Registry6.Defaults.Value7);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string Label()
	{
		return StringTable5.Lookup(-844954153);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ValueKind3 Code()
	{
		return ValueKind3.ShapeKind;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsHidden()
	{
		return false;
	}

	/// <summary>
	/// Value4 is also the fourth entry registered above, so the default resolves to a registered
	/// kind.
	/// </summary>
	public override CssValue DefaultKind()
	{
		return Registry6.Defaults.Value4;
	}

	/// <summary>
	/// Returns the shared static registry, not a copy, so any changes made through it are seen by
	/// all callers.
	/// </summary>
	public override Registry2<CssValue> GetShapeKinds()
	{
		return ShapeKinds;
	}
}
