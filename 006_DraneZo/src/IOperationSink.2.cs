/// <summary>
/// Single-method sink that accepts one opm operation per call.
/// </summary>
internal interface IOperationSink
{
    void Accept(opm operation);
}
