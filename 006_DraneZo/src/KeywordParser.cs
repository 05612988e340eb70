internal abstract class KeywordParser : NamedColorParser {
	private static readonly Registry2<CssValue3> keywords;

	static KeywordParser() {
		keywords = new Registry2<CssValue3>();
		keywords.Add(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.DefaultValue);
		keywords.Add(StringDecoder2.GetString(1580410169), ValueCatalog.Palette.FirstAlternative);
		keywords.Add(StringDecoder2.GetString(1580410314), ValueCatalog.Palette.SecondAlternative);
	}

	/// <summary>
	/// A kind-24 token may be followed by exactly one more token. A kind-35 token names a
	/// registered keyword, matched without case.
	/// </summary>
	public override CssValue3 ComputeValue(IMeasurement value, StyleEngine engine) {
		switch (value.GetInt16()) {
		case 24: {
				RawCssValue rawValue = new RawCssValue(value.GetLabel());
				value = value.Floor();
				if (value == null) {
					return rawValue;
				}
				// Three or more tokens are rejected, and the error reports the kind of the third
				// token.
				if (value.Floor() != null) {
					throw CharUtils.InvalidValue(value.Floor().GetInt16());
				}
				// A trailing keyword that matches the first registered name maps directly to the
				// default value and is not passed to the base parser.
				if (value.GetInt16() == 35 && value.GetLabel().ToLowerInvariant() == StringDecoder2.GetString(1580699529)) {
					return new CssValueList(new CssValue3[] { rawValue, ValueCatalog.Palette.DefaultValue });
				}
				return new CssValueList(new CssValue3[] { rawValue, base.ComputeValue(value, engine) });
			}
		case 35: {
				string key = value.GetLabel().ToLowerInvariant();
				CssValue3 keyword = keywords.Get(key);
				if (keyword != null) {
					return keyword;
				}
				// An unknown keyword falls through to the base color parsing.
				break;
			}
		}
		return base.ComputeValue(value, engine);
	}
}
