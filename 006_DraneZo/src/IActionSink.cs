/// <summary>
/// One-method receiver that accepts action objects one at a time.
/// </summary>
internal interface IActionSink
{
    void Accept(ksd action);
}
