internal sealed class PairListParser : PropertyHandlerBase {
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetKeyName() {
		return StringDecoder2.GetString(1580381306);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ValueKind2 GetValueType() {
		return ValueKind2.LengthPair;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsInherited() {
		return false;
	}

	/// <summary>
	/// The initial value is a single zero length in unit 15, so it takes the same list shape that
	/// ComputeValue returns.
	/// </summary>
	public override CssValue3 GetInitialValue() {
		return new CssValueList(true, new CssValue3[1]
		{
			new CssLength3(0f, 15)
		});
	}

	/// <summary>
	/// Reads a list of lengths with a unit code between each pair of tokens. A length of kind 31
	/// becomes unit 14 and kind 32 becomes unit 15; any other token throws.
	/// </summary>
	public override CssValue3 ComputeValue(IMeasurement value, StyleEngine engine) {
		System.Collections.Generic.List<CssValue3> list = new System.Collections.Generic.List<CssValue3>();
		while (true) {
			switch (value.GetInt16()) {
			case 31:
				list.Add(new CssLength3(value.GetSingle(), 14));
				break;
			case 32:
				list.Add(new CssLength3(value.GetSingle(), 15));
				break;
			default:
				throw PropertyHandlerBase.CreateShort(value.GetInt16());
			}
			// After each length, either the input ends or a token of kind 0 (a separator) must
			// follow before the next length.
			value = value.Floor();
			if (value == null) {
				break;
			}
			if (value.GetInt16() != 0) {
				throw PropertyHandlerBase.CreateShort(value.GetInt16());
			}
			IMeasurement separator = value;
			value = value.Floor();
			if (value == null) {
				throw PropertyHandlerBase.CreateShort(separator.GetInt16());
			}
		}
		return new CssValueList(true, list);
	}
}
