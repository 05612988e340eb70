/// <summary>
/// Class for holding a function as a code string
/// </summary>
internal sealed class StringHolder : ValueHolderBase
{
	/// <summary>
	/// Variable for function in string
	/// </summary>
	string storedValue;

	/// <summary>
	/// Constructor for class StringHolder
	/// </summary>
	/// <param name="code">This parameter use as value for function variable</param>
	public StringHolder(string code) : base(0, 1)
	{
		// The code is stored as given with no check, so null or empty text stays unchanged.
		storedValue = code;
	}

	/// <summary>
	/// Returns the stored string variable
	/// </summary>
	/// <returns>Function as string is returned</returns>
	public string GetStoredValue()
	{
		// Strings are immutable, so returning the same reference cannot let callers alter the
		// stored code.
		return storedValue;
	}
}
