/// <summary>
/// Holds a style, a style-definition context, source and display names, and left and top margins;
/// the name constructor sets both names to the same string.
/// </summary>
internal sealed class TextRun
{
	private int leftMargin;
	private int topMargin;
	internal Aspose.Diagram.Style style;
	internal StyleDefinition context;
	internal string sourceName;
	internal string displayName;

	public TextRun()
	{
	}

	public TextRun(string name)
	{
		sourceName = name;
		displayName = name;
	}

	internal void CopyFrom(TextRun other)
	{
	}

	public void SetStyle(Aspose.Diagram.Style value)
	{
		style = value;
	}

	public int GetLeftMargin()
	{
		return leftMargin;
	}

	public void SetLeftMargin(int value)
	{
		leftMargin = value;
	}

	public int GetTopMargin()
	{
		return topMargin;
	}

	public void SetTopMargin(int value)
	{
		topMargin = value;
	}
}
