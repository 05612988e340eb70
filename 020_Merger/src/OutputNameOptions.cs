/// <summary>
/// Holds an output name and reports entry kind 2 to its EntryBase callers.
/// </summary>
internal sealed class OutputNameOptions : EntryBase
{
	private string outputName;

	public OutputNameOptions()
	{
	}

	public string OutputName()
	{
		return outputName;
	}

	public void OutputName(string value)
	{
		outputName = value;
	}

	public override byte Kind()
	{
		return 2;
	}
}
