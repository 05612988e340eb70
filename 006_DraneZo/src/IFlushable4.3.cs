internal interface IFlushable4
{
    /// <summary>
    /// Flush returns nothing, so a failed flush can surface only as an exception.
    /// </summary>
    void Flush();
}
