/// <summary>
/// Holds five integer indices, each -1 until set, together with a ParentContext named by a
/// string-table entry and chained to the parent passed at construction. Each index has a getter and
/// a setter overload of the same name. IsEmpty tells whether none has been set to a value other
/// than -1.
/// </summary>
internal sealed class IndexSet
{
    #region Constructors and Destructor

    public IndexSet(ParentContext parent)
    {
        // Field initializers have already set all five indices to -1 when this runs, so the set
        // starts empty.
        source = new NamedSource(this, parent);
    }

    #endregion

    #region Public Methods

    public int FirstIndex()
    {
        return firstIndex;
    }

    public void FirstIndex(int value)
    {
        firstIndex = value;
    }

    public int SecondIndex()
    {
        return secondIndex;
    }

    public void SecondIndex(int value)
    {
        secondIndex = value;
    }

    public int ThirdIndex()
    {
        return thirdIndex;
    }

    public void ThirdIndex(int value)
    {
        thirdIndex = value;
    }

    public int FourthIndex()
    {
        return fourthIndex;
    }

    public void FourthIndex(int value)
    {
        fourthIndex = value;
    }

    public int FifthIndex()
    {
        return fifthIndex;
    }

    public void FifthIndex(int value)
    {
        fifthIndex = value;
    }

    /// <summary>
    /// True only while all five equal -1. Setting any one to another value, even 0, makes the set
    /// non-empty, and setting it back to -1 makes it empty again.
    /// </summary>
    internal bool IsEmpty()
    {
        return firstIndex == -1 && secondIndex == -1 && thirdIndex == -1 && fourthIndex == -1 && fifthIndex == -1;
    }

    internal ParentContext Source()
    {
        return source;
    }

    internal string SourceName()
    {
        return StringTable.GetString2(-231282999);
    }

    #endregion

    #region Nested Types

    internal sealed class NamedSource : ParentContext
    {
        #region Constructors and Destructor

        internal NamedSource(IndexSet owner, ParentContext parent)
            : base(owner.SourceName(), parent)
        {
            this.owner = owner;
        }

        internal NamedSource(IndexSet owner)
            : this(owner, null)
        {
        }

        #endregion

        #region Private Fields

        private IndexSet owner;

        #endregion
    }

    #endregion

    #region Private Fields

    private ParentContext source;
    private int firstIndex = -1;
    private int secondIndex = -1;
    private int thirdIndex = -1;
    private int fourthIndex = -1;
    private int fifthIndex = -1;

    #endregion
}
