/// <summary>
/// Decodes a span of data into a string that begins at a start token and ends at an end token found
/// while the nesting depth is zero. Each appended byte updates a depth counter and is added to a
/// buffer as one ASCII character. Finish moves the buffer into the result before the base class
/// finishes, and Reset clears all three pieces of state.
/// </summary>
internal sealed class SymbolHandler : DecoderBase
{
    #region Fields
    private string result;
    private System.Text.StringBuilder buffer;
    private int depth;
    #endregion

    #region Constructors
    public SymbolHandler(DecoderBase parent, byte[] data) : base(parent, data)
    {
        SetActive(true);
        StartTokens = new byte[][]{System.Text.Encoding.ASCII.GetBytes(StringTable5.Lookup(-844752421)), };
        EndTokens = new byte[][]{System.Text.Encoding.ASCII.GetBytes(StringTable5.Lookup(-844753667)), };
        buffer = new System.Text.StringBuilder();
    }
    #endregion

    #region Public/Internal Methods
    public string GetResult()
    {
        return result;
    }

    public void SetResult(string value)
    {
        result = value;
    }

    public override void Reset()
    {
        result = null;
        buffer = new System.Text.StringBuilder();
        depth = 0;
        base.Reset();
    }
    #endregion

    #region Protected/Friend Methods
    /// <summary>
    /// An end token is accepted only at depth 0. A token met inside nested bytes is passed over,
    /// and matchPosition stays -1.
    /// </summary>
    protected override byte[] FindEndToken(int position, out int matchPosition)
    {
        matchPosition = -1;
        byte[] endToken = System.Text.Encoding.ASCII.GetBytes(StringTable5.Lookup(-844753667));
        if (ByteSearch.Matches(Data, position, endToken))
        {
            if (depth == 0)
            {
                matchPosition = position;
                return endToken;
            }
        }

        return null;
    }

    protected override void AppendByte(int position)
    {
        // Byte 91 raises the depth and byte 93 lowers it, and this happens before the byte is
        // appended.
        if (Data[position] == 91)
        {
            depth++;
        }
        else if (Data[position] == 93)
        {
            depth--;
        }

        // Encoding.ASCII turns any byte above 127 into '?'.
        buffer.Append(System.Text.Encoding.ASCII.GetString(new byte[]{ Data[position], }));
        base.AppendByte(position);
    }

    protected override void Finish()
    {
        result = buffer.ToString();
        base.Finish();
    }
    #endregion
}
