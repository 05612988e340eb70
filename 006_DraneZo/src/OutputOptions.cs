/// <summary>
/// Holds three strings for an output path, name and format. The setters store values as given with
/// no checks, and the getters return null until set.
/// </summary>
internal sealed class OutputOptions
{
	private string outputPath;

	private string outputName;

	private string outputFormat;

	internal string GetOutputPath()
	{
		return outputPath;
	}

	internal void SetOutputPath(string A_0)
	{
		outputPath = A_0;
	}

	internal string GetOutputName()
	{
		return outputName;
	}

	internal void SetOutputName(string A_0)
	{
		outputName = A_0;
	}

	internal string GetOutputFormat()
	{
		return outputFormat;
	}

	internal void SetOutputFormat(string A_0)
	{
		outputFormat = A_0;
	}
}
