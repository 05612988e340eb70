/// <summary>
/// A key made from seven resolved CSS values and a PositionKind taken from one style declaration.
/// Equals and GetHashCode both use all eight fields, so it can serve as a hash key; the setters can
/// change single fields afterward.
/// </summary>
internal struct StyleKey3: System.IEquatable<StyleKey3> {
	internal CssValue GetFontStyle() {
		return fontStyle;
	}
	internal void SetFontStyle(CssValue value) {
		fontStyle = value;
	}
	internal CssValue GetFillStyle() {
		return fillStyle;
	}
	internal void SetFillStyle(CssValue value) {
		fillStyle = value;
	}
	internal CssValue GetBorderStyle() {
		return borderStyle;
	}
	internal void SetBorderStyle(CssValue value) {
		borderStyle = value;
	}
	internal CssValue GetAlignStyle() {
		return alignStyle;
	}
	internal void SetAlignStyle(CssValue value) {
		alignStyle = value;
	}
	internal CssValue GetNumberStyle() {
		return numberStyle;
	}
	internal void SetNumberStyle(CssValue value) {
		numberStyle = value;
	}
	internal CssValue GetMarginStyle() {
		return marginStyle;
	}
	internal void SetMarginStyle(CssValue value) {
		marginStyle = value;
	}
	internal CssValue GetShadowStyle() {
		return shadowStyle;
	}
	internal void SetShadowStyle(CssValue value) {
		shadowStyle = value;
	}
	internal PositionKind GetTheme() {
		return theme;
	}
	internal void SetTheme(PositionKind value) {
		theme = value;
	}
	public override int GetHashCode() {
		// Starts at 391 and, for each field in declaration order, adds the field's hash and
		// multiplies by 23; if every field hashed to 0, the first steps give 8993 and 206839, and
		// larger values wrap in unchecked int arithmetic.
		int hash = 391;
		hash = (hash + fontStyle.GetHashCode()) * 23;
		hash = (hash + fillStyle.GetHashCode()) * 23;
		hash = (hash + borderStyle.GetHashCode()) * 23;
		hash = (hash + alignStyle.GetHashCode()) * 23;
		hash = (hash + numberStyle.GetHashCode()) * 23;
		hash = (hash + marginStyle.GetHashCode()) * 23;
		hash = (hash + shadowStyle.GetHashCode()) * 23;
		hash = (hash + theme.GetHashCode()) * 23;
		return hash;
	}
	public override bool Equals(object obj) {
		// Null or any other type gives false; a boxed StyleKey3 is unboxed and compared with the
		// typed overload.
		if (obj == null) {
			return false;
		}
		if (obj is StyleKey3) {
			return Equals((StyleKey3)obj);
		}
		return false;
	}
	public bool Equals(StyleKey3 right) {
		// Returns false at the first differing field, checked in declaration order; theme is
		// compared last.
		if (fontStyle != right.fontStyle) {
			return false;
		}
		if (fillStyle != right.fillStyle) {
			return false;
		}
		if (borderStyle != right.borderStyle) {
			return false;
		}
		if (alignStyle != right.alignStyle) {
			return false;
		}
		if (numberStyle != right.numberStyle) {
			return false;
		}
		if (marginStyle != right.marginStyle) {
			return false;
		}
		if (shadowStyle != right.shadowStyle) {
			return false;
		}
		return theme == right.theme;
	}
	public StyleKey3(NodeOptions resources, CssStyleDeclaration dict) {
		// Each value is fetched by its ValueKind2 key and resolved against resources; all but
		// shadowStyle pass true as the third argument.
		fontStyle = CssValue.Resolve(dict.GetValueByKey((ValueKind2)323), resources, true);
		fillStyle = CssValue.Resolve(dict.GetValueByKey((ValueKind2)162), resources, true);
		borderStyle = CssValue.Resolve(dict.GetValueByKey((ValueKind2)201), resources, true);
		alignStyle = CssValue.Resolve(dict.GetValueByKey((ValueKind2)199), resources, true);
		// When IsInteger(1) is true, the value is replaced by CssValue.PositiveInfinity, so a key
		// built from it matches one built from infinity; marginStyle is handled the same way
		// below.
		if (alignStyle.IsInteger(1)) {
			alignStyle = CssValue.PositiveInfinity;
		} 
		numberStyle = CssValue.Resolve(dict.GetValueByKey((ValueKind2)200), resources, true);
		marginStyle = CssValue.Resolve(dict.GetValueByKey((ValueKind2)198), resources, true);
		if (marginStyle.IsInteger(1)) {
			marginStyle = CssValue.PositiveInfinity;
		} 
		shadowStyle = CssValue.Resolve(dict.GetValueByKey((ValueKind2)327), resources);
		theme = NodeOptions.ParseOverflowX(dict);
	}
	
	private CssValue fontStyle;
	private CssValue fillStyle;
	private CssValue borderStyle;
	private CssValue alignStyle;
	private CssValue numberStyle;
	private CssValue marginStyle;
	private CssValue shadowStyle;
	private PositionKind theme;
}
