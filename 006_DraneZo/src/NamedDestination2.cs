/// <summary>
/// Holds an integer index and a string label, and calls the Pair6 base with 7 and 2.
/// </summary>
internal sealed class NamedDestination2 : Pair6
{
	private int index;

	private string label;

	public NamedDestination2(int checkSum, string fileName)
		: base(7, 2)
	{
		index = checkSum;
		label = fileName;
	}

	public int GetIndex()
	{
		return index;
	}

	public string GetLabel()
	{
		return label;
	}
}
