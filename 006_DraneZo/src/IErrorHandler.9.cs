/// <summary>
/// Receives an integer code and an exception, and returns an object result.
/// </summary>
internal interface IErrorHandler
{
    object OnError(int code, System.Exception exception);
}
