/// <summary>
/// Holds a counter set at construction. A positive count steps down to 0 and stops there. A count
/// at or below zero is left unchanged, and DecrementAndGet returns 0.
/// </summary>
internal sealed class Countdown
{
    #region Fields

    private int count;

    #endregion Fields

    #region Constructors

    /// <summary> Constructor, assigns a default value to current item</summary>
    public Countdown(int val)
    {
        this.count = val;
    }

    #endregion Constructors

    #region Methods

    public int GetCount()
    {
        return count;
    }

    public int DecrementAndGet()
    {
        if (count > 0)
        {
            count = count - 1;
            return count;
        }

        return 0;
    }

    #endregion Methods


}
