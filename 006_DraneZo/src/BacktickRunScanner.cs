/// <summary>
/// Scans text for runs of consecutive backticks and records the longest run seen, returning the
/// text unchanged. The maximum persists across calls on the same instance and is never reset here.
/// </summary>
internal sealed class BacktickRunScanner : TextFilter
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

    public override string Filter(string text, ScopeContext2 context)
    {
        for (var i = 0; i < text.Length; i++)
        {
            if (text[i] == '`')
            {
                var run = 1;
                for (var j = i + 1; j < text.Length; j++)
                {
                    if (text[j] != '`')
                    {
                        break;
                    }

                    run++;
                }

                // Skips the rest of the run so the outer loop resumes after it; a run of 3
                // starting at i=5 sets i to 7, and the loop increment then moves to 8.
                i += run - 1;
                if (run > GetMaxBacktickRun())
                {
                    SetMaxBacktickRun(run);
                }
            }
        }

        return text;
    }
}
