/// <summary>
/// Single-method contract that consumes one untyped object.
/// </summary>
internal interface IProcessor2
{
    void Process(object value);
}
