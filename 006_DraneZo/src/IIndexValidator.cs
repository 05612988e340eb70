/// <summary>
/// Answers whether one integer index is valid with a single boolean check.
/// </summary>
internal interface IIndexValidator
{
	bool IsValid(int index);
}
