internal interface IEntryVisitor
{
    /// <summary>
    /// Accepts a dispatcher; the visiting logic lives in implementations.
    /// </summary>
    void Accept(IDispatcher dispatcher);
}
