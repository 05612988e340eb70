/// <summary>
/// Evaluate calls head's __n7c4f0abf264d3ba09469aa65, then tail's Evaluate, in that order, and
/// returns null whatever tail returns; both fields must be non-null by then.
/// </summary>
internal sealed class ChainedEnumerable : ComparerBase
{
    #region Fields

    public HeadEnumerable head;

    public ComparerBase tail;

    #endregion

    #region Constructors

    public ChainedEnumerable(HeadEnumerable first, ComparerBase next) : base(0, 0)
    {
        head = null;
        tail = null;
        head = first;
        
        tail = next;
        
    }

    #endregion

    #region Methods

    public override object Evaluate()
    {
        head.__n7c4f0abf264d3ba09469aa65();
        tail.Evaluate();
        return null;
    }

    #endregion
}
