/// <summary>
/// Reads a typed value from text within an evaluation context.
/// </summary>
internal interface IValueReader<T> : IReaderBase
{
    T ReadValue(EvalContext context, string text);
}
