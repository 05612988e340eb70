/// <summary>
/// Returns the text unchanged while recording the longest run of consecutive backticks seen across
/// every Format call; the maximum only grows, so "``a```" leaves it at 3.
/// </summary>
internal sealed class BacktickTracker : FormatterBase
{
	private int maxBacktickRun;

	internal int GetMaxBacktickRun()
	{
		return maxBacktickRun;
	}

	private void SetMaxBacktickRun(int value)
	{
		maxBacktickRun = value;
	}

	public override string Format(string text, EmitContext context)
	{
		for (int i = 0; i < text.Length; i++)
		{
			if (text[i] != '`')
			{
				continue;
			}
			int run = 1;
			for (int j = i + 1; j < text.Length && text[j] == '`'; j++)
			{
				run++;
			}
			i += run - 1;
			if (run > GetMaxBacktickRun())
			{
				SetMaxBacktickRun(run);
			}
		}
		return text;
	}
}
