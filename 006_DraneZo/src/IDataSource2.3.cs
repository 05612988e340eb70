internal interface IDataSource2
{
    /// <summary>
    /// IsAvailable can be checked before GetSource, though the interface does not enforce that
    /// order.
    /// </summary>
    xic GetSource();

    string GetLabel();

    bool IsAvailable();
}
