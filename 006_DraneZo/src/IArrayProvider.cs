/// <summary>
/// Extends ITextPair with one call that returns its values as an int array.
/// </summary>
internal interface IArrayProvider : ITextPair
{
	int[] GetValues();
}
