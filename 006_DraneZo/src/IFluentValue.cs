/// <summary>
/// Value readable as short, int, float, name or text. It steps forward or back, clones and resets
/// into further IFluentValue instances.
/// </summary>
internal interface IFluentValue
{
	short GetShortValue();

	IFluentValue Next();

	IFluentValue Previous();

	IFluentValue Clone();

	int GetIntValue();

	float GetFloatValue();

	string GetName();

	string GetText();

	IFluentValue Reset();

	string GetDisplayText();
}
