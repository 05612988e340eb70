/// <summary>
/// Receives a named expression result, along with a flag marking it as final.
/// </summary>
internal interface ResultSink
{
    void Report(string name, IExpressionNode expression, bool isFinal);
}
