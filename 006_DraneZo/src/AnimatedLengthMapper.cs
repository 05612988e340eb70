/// <summary>
/// Exposes an animated length to scripts as a writable base value and a read-only animated value.
/// Both are returned as wrappers built in the current context, or as null when the length has none.
/// </summary>
internal sealed class AnimatedLengthMapper : StylePropertyGroupBase<AnimatedLength2> {
	[System.Runtime.CompilerServices.SpecialName]
	public override string PropertyName() {
		return ResourceStrings.GetString(990675719);
	}

	protected override void DefineProperties(PropertyCollectionBase<AnimatedLength2>.PropertyRegistrar registrar) {
		registrar.DefineProperty(ResourceStrings.GetString(990676128), ValueKind.ReadWrite, new PropertyGetter<AnimatedLength2, CssValue>(this.GetBaseVal), new PropertySetter<AnimatedLength2, CssValue>(this.SetBaseVal));
		registrar.DefineProperty(ResourceStrings.GetString(990676118), ValueKind.ReadOnly, new PropertyGetter<AnimatedLength2, CssValue>(this.GetAnimVal), null);
	}

	private CssValue GetBaseVal(AnimatedLength2 length) {
		FormInfo baseVal = length.BaseVal;
		if (baseVal == null)
			return (CssValue) null;
		return CollectionWrapperFactory.Wrap(baseVal, this.GetContext()).ToCssValue();
	}

	private void SetBaseVal(AnimatedLength2 length, CssValue value) {
		// The incoming value is unwrapped and cast straight to LengthValue, so a script value that
		// does not unwrap to one throws InvalidCastException.
		length.BaseVal = (LengthValue) value.Unwrap();
	}

	private CssValue GetAnimVal(AnimatedLength2 length) {
		FormInfo animVal = length.AnimVal;
		if (animVal == null)
			return (CssValue) null;
		return CollectionWrapperFactory.Wrap(animVal, this.GetContext()).ToCssValue();
	}
}
