/// <summary>
/// Holds a pair of values that are written as one packed number.
/// </summary>
internal sealed class NodeState
{
    private ValueNode4 m_first;
    private ValueNode4 m_second;

    #region Constructors

    internal NodeState(ValueNode4 g0, ValueNode4 g1)
    {
        m_first = g0;
        m_second= g1;
    }
    #endregion

    #region Public static members

    /// <summary>
    /// A shared all-zero instance; Release leaves it untouched so every user keeps valid parts.
    /// </summary>
    internal static readonly NodeState Empty = new NodeState(new ValueNode4(0, 0, false), new ValueNode4(0, 0, false));

    #endregion

    #region Public properties

    internal ValueNode4 GetFirst()
    {
        return m_first;
    }

    internal void SetFirst(ValueNode4 value)
    {
        m_first = value;
    }

    internal ValueNode4 GetSecond()
    {
        return m_second;
    }

    internal void SetSecond(ValueNode4 value)
    {
        m_second = value;
    }
    #endregion

    #region Public methods

    /// <summary>
    /// Writes the packed value.
    /// </summary>
    /// <param name="fs">Target printer.</param>
    internal void WriteTo(DocumentPrinter fs)
    {
        // Packs (first.a*256 + first.b)*4096 + second.a*256 + second.b. With first (1,2) and
        // second (3,4) this gives 258*4096 + 772 = 1057540. Negative results are written as plain
        // integers, others as quoted hex.
        int val = m_first.GetFirst() * 256 + m_first.GetSecond();
        val = val * 4096 + m_second.GetFirst() * 256 + m_second.GetSecond();
        if ( val < 0 )
            fs.AppendInt( val );
        else
            fs.AppendQuotedHex( val );
    }

    /// <summary>
    /// Drops both references so they can be collected; Empty returns early because it is shared.
    /// </summary>
    internal void Release()
    {
        if (this == Empty)
            return;
        m_first = null;
        m_second = null;
    }
    #endregion
}
