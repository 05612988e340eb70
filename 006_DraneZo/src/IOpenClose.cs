/// <summary>
/// Pair of Open and Close calls that take no arguments.
/// </summary>
internal interface IOpenClose
{
	void Open();

	void Close();
}
