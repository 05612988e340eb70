/// <summary>
/// Builds a ResultValue from a source object and a result kind.
/// </summary>
internal interface IResultFactory
{
    ResultValue CreateResult(object source, ResultKind kind);
}
