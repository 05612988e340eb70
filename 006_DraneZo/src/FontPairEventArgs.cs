/*
 * Immutable event data carrying two TextSegment3 values and an index. All three are set once by
 * the constructor into readonly fields and are exposed only through getters.
 */
using System;

/// <summary>
/// Event arguments holding a pair of segments and an index.
/// </summary>
internal sealed class FontPairEventArgs : EventArgs
{
    #region Private Fields

    private readonly TextSegment3 first;
    private readonly TextSegment3 second;
    private readonly int index;

    #endregion

    #region Constructors

    public FontPairEventArgs(TextSegment3 first, TextSegment3 second, int index)
    {
        this.first = first;
        this.second = second;
        this.index = index;
    }

    #endregion

    #region Public Properties

    public TextSegment3 GetFirst()
    {
        return first;
    }

    public TextSegment3 GetSecond()
    {
        return second;
    }

    public int GetIndex()
    {
        return index;
    }

    #endregion
}
