/// <summary>
/// Single-method contract that processes a cuv payload.
/// </summary>
internal interface IPayloadProcessor
{
    void Process(cuv payload);
}
