/// <summary>
/// Pairs a Token2 pattern with its name.
/// </summary>
internal interface INamedPattern
{
	Token2 GetPattern();
	string GetPatternName();
}
