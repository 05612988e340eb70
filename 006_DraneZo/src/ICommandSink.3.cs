internal interface ICommandSink
{
    /// <summary>
    /// Accept returns nothing.
    /// </summary>
    void Accept(IRenderTarget target);
}
