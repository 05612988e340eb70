/// <summary>
/// Tries to handle an exception in an xfj context, returning a bool and an out dmy result.
/// </summary>
internal interface IExceptionFilter
{
    bool TryHandle(xfj context, System.Exception exception, out dmy result);
}
