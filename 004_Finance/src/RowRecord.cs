using System;


/// <summary>
/// Plain data holder for one record; the getters return the stored arrays themselves, not copies.
/// </summary>
internal sealed class RowRecord
{
    /// <summary>The index.</summary>
    private int m_blockSize;
    /// <summary>The entries.</summary>
    private RetryOptions[] m_elements;
    /// <summary>The label.</summary>
    private String m_blockName;
    /// <summary>Description flags</summary>
    private byte m_flags;
    /// <summary>The rules.</summary>
    private SequenceCounter[] m_grids;
    /// <summary>The count.</summary>
    private int m_multiElementsCount;

    /// <summary>Creates new instance.</summary>
    public RowRecord()
    {
    }

    /// <summary>Gets the rules.
    /// </summary>
    public SequenceCounter[] GetRules()
    {
        return m_grids;
    }

    /// <summary>Sets the rules.
    /// </summary>
    /// <param name="flags">The rules.</param>
    public void SetRules(SequenceCounter[] flags)
    {
        m_grids = flags;
    }

    /// <summary>Gets the entries.</summary>
    public RetryOptions[] GetEntries()
    {
        return m_elements;
    }

    /// <summary>Sets the entries.</summary>
    public void SetEntries(RetryOptions[] value_0)
    {
        m_elements = value_0;
    }

    /// <summary>Gets the label.</summary>
    /// <value>The label.</value>
    public String GetLabel()
    {
        return m_blockName;
    }

    /// <summary>Sets the label.</summary>
    /// <value>The label.</value>
    public void SetLabel(String value_0)
    {
        m_blockName = value_0;
    }
    
    public int GetCount()
    {
        return m_multiElementsCount;
    }

    public void SetCount(int value_0)
    {
        m_multiElementsCount = value_0;
    }

    /// <summary>Gets the index.</summary>
    public int GetIndex()
    {
        return m_blockSize;
    }

    /// <summary>Sets the index.</summary>
    /// <param name="value_0">The index.</param>
    public void SetIndex(int value_0)
    {
        m_blockSize = value_0;
    }

    /// <summary>Gets the description flags.
    /// </summary>
    /// <returns>Description flags.</returns>
    public byte GetFlags()
    {
        return m_flags;
    }

    /// <summary>Sets the description flags.
    /// </summary>
    /// <param name="value_0">Description flags.</param>
    public void SetFlags(byte value_0)
    {
        m_flags = value_0;
    }

    /// <summary>
    /// Each flag test checks one bit of the flags byte: 1, 2 or 4. For flags 5, bits 1 and 4 are
    /// set and bit 2 is not.
    /// </summary>
    public bool IsFlagTwoSet()
    {
        return (GetFlags() & 2) != 0;
    }

    public bool IsFlagOneSet()
    {
        return (GetFlags() & 1) != 0;
    }

    public bool IsFlagFourSet()
    {
        return (GetFlags() & 4) != 0;
    }
}
