using System.Text;

/// <summary>
/// String literal tokens reader.
/// </summary>
internal sealed class StringLiteralParser : ByteMatcher
{
    #region Private Fields

    private string token;
    private StringBuilder builder;
    /// <summary>
    /// Tracks bracket nesting so that inner pairs of brackets stay inside one literal instead of
    /// ending it early.
    /// </summary>
    private int deep;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="StringLiteralParser"/> class.
    /// </summary>
    /// <param name="parent">Parent tokens reader.</param>
    /// <param name="data">Data.</param>
    public StringLiteralParser(ByteMatcher parent, byte[] data)
        : base(parent, data)
    {
        // Marks this reader as terminal and sets its end pattern; it has no start sequences of its
        // own and relies on TryMatchStart instead.
        this.SetTerminal(true);

        this.CustomEndPat = new byte[][] { Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580704169)) };
        this.startSequences = new byte[0][];

        builder = new StringBuilder();
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Returns string token.
    /// </summary>
    public string GetText()
    {
        return this.token;
    }

    public void SetText(string value)
    {
        token = value;
    }

    /// <summary>
    /// Resets the reader state.
    /// </summary>
    public override void ResetState()
    {
        this.token = null;
        this.deep = 0;
        this.builder = new StringBuilder();

        base.ResetState();
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// Looks up the start sequence.
    /// </summary>
    /// <param name="offset">Start offset.</param>
    /// <param name="socketStartOffset">Start sequence offset.</param>
    /// <returns>Start sequence.</returns>
    protected override byte[] TryMatchStart(
       int offset, out int socketStartOffset)
    {
        socketStartOffset = -1;

        byte[] socket = Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580704161));

        if (BinaryHelpers.MatchesAt(input, offset, socket))
        {
            if (deep == 0)
            {
                socketStartOffset = offset;

                return socket;
            }
        }

        return null;
    }

    /// <summary>
    /// Appends the char to token.
    /// </summary>
    protected override void AdvanceIndex(int offset)
    {
        // Each opening bracket raises the depth and each closing bracket lowers it, and the byte
        // itself is still appended to the text.
        if (input[offset] == 40) // (
        {
            ++deep;
        }
        else if (input[offset] == 41) // )
        {
            --deep;
        }

        // Bytes are decoded one at a time as ASCII, so any byte above 127 becomes the ASCII
        // replacement character.
        builder.Append(Encoding.ASCII.GetString(new byte[] { input[offset] }));

        base.AdvanceIndex(offset);
    }

    /// <summary>
    /// Invokes when stop.
    /// </summary>
    protected override void NotifyObserver()
    {
        // The token is only filled in when parsing stops, so GetText returns null until then.
        this.token = builder.ToString();

        base.NotifyObserver();
    }

    #endregion
}
