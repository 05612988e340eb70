/// <summary>
/// Holds a source string, four int counters and an sbyte buffer; the constructor leaves the buffer
/// null, and Initialize zeroes the counters and stores the text.
/// </summary>
internal sealed class TokenState
{
    private int[] counters;
    private string source;
    private sbyte[] buffer;

    public TokenState(string source) : base()
    {
        this.buffer = null;
        this.Initialize(source);
    }

    /// <summary>
    /// Returns the array itself, so callers that change it change this state.
    /// </summary>
    public int[] GetCounters()
    {
        int[] result;
        result = this.counters;
        return result;
    }

    public string GetSource()
    {
        string result;
        result = this.source;
        return result;
    }

    public sbyte[] GetBuffer()
    {
        sbyte[] result;
        result = this.buffer;
        return result;
    }

    private void Initialize(string text)
    {
        this.counters = new int[4];
        this.counters[0] = 0;
        this.counters[1] = 0;
        this.counters[2] = 0;
        this.counters[3] = 0;
        // Calling ToString on a null text throws NullReferenceException, so a TokenState cannot be
        // built from null.
        this.source = text.ToString();
    }

    /// <summary>
    /// Does nothing, leaving every field as it was.
    /// </summary>
    public void Release()
    {
    }
}
