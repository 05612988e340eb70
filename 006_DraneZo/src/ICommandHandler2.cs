internal interface ICommandHandler2
{
    /// <summary>
    /// The Visit overload on IEntryVisitor is chosen by the static type of the argument passed to
    /// it.
    /// </summary>
    void Accept(IEntryVisitor visitor);
}
