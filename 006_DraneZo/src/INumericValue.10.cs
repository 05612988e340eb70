/// <summary>
/// Reads a value as Int16, Int32, Single or text, and derives normalized, negated, inverted or
/// cloned INumericValue results.
/// </summary>
internal interface INumericValue
{
	short GetInt16();

	INumericValue Normalize();

	INumericValue Negate();

	INumericValue Invert();

	int GetInt32();

	float GetSingle();

	string GetText();

	string GetLabel();

	INumericValue Clone();

	string GetName();
}
