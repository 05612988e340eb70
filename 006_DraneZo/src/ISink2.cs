/// <summary>
/// Accepts sink items one at a time, returning nothing to the caller.
/// </summary>
internal interface ISink2 {
    void Accept(SinkItem item);
}
