/// <summary>
/// Holds a colour-space handle left at its default and a new Counters store created for each
/// instance.
/// </summary>
internal sealed class StateContainer
{
    #region Fields
    public EnumeratedColourSpace Handle;
    public Counters Store;
    #endregion

    #region Constructors
    public StateContainer()
    {
        Handle = default;
        Store = new Counters();
    }
    #endregion
}
