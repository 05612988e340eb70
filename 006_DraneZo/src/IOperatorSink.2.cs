/// <summary>
/// Receives kau items one at a time through its single Accept method.
/// </summary>
internal interface IOperatorSink
{
    void Accept(kau item);
}
