/*
 * Exposes an int index plus double, float and string values.
 */
#pragma warning disable CS1591
internal interface IScalarValues
{
	int GetIndex();

	double GetDouble();

	float GetSingle();

	string GetText();
}
#pragma warning restore CS1591
