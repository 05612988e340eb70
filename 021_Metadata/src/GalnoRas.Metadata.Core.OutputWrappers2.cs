/*
 * Base for document analyzers: statistics come from the subclass, and word counting is shared.
 */
using System.Text;
using GalnoRas.Metadata.Formats.Document;

internal abstract class DocumentAnalyzer
{
	protected abstract DocumentStatistics ComputeStatistics();

	public DocumentStatistics GetStatistics()
	{
		return ComputeStatistics();
	}

	/// <summary>
	/// Counts runs of letters or digits; any other character ends a word. "ab, 12c" gives 2. Null
	/// gives 0.
	/// </summary>
	protected int CountWords(StringBuilder paragraph)
	{
		if (paragraph != null)
		{
			int num = 0;
			bool flag = true;
			for (int i = 0; i < paragraph.Length; i++)
			{
				if (!char.IsDigit(paragraph[i]) && !char.IsLetter(paragraph[i]))
				{
					flag = true;
				}
				else if (flag)
				{
					flag = false;
					num++;
				}
			}
			return num;
		}
		return 0;
	}
}
