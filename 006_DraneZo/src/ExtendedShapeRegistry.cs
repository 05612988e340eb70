/// <summary>
/// A keyword codec with two registered shape kinds, reported under the ExtendedShapeKind code. Its
/// default is the first kind it registers.
/// </summary>
internal sealed class ExtendedShapeRegistry : ColorKeywordBase
{
	private static Registry2<CssValue> ShapeKinds;

	/// <summary>
	/// Runs once per type, so every instance shares one registry.
	/// </summary>
	static ExtendedShapeRegistry()
	{
		ShapeKinds = new Registry2<CssValue>();
		ShapeKinds.Register(StringTable5.Lookup(-844987717), Registry6.Defaults.Value9);
		ShapeKinds.Register(StringTable5.Lookup(-844663458), Registry6.Defaults.Value8);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string Label()
	{
		return StringTable5.Lookup(-844954106);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ValueKind3 Code()
	{
		return ValueKind3.ExtendedShapeKind;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsHidden()
	{
		return false;
	}

	/// <summary>
	/// Value9 is also the first entry registered above.
	/// </summary>
	public override CssValue DefaultKind()
	{
		return Registry6.Defaults.Value9;
	}

	public override Registry2<CssValue> GetShapeKinds()
	{
		return ShapeKinds;
	}
}
