/// <summary>
/// Turns an int code and an exception into an untyped result object.
/// </summary>
internal interface IExceptionHandler
{
    object HandleError(int code, System.Exception exception);
}
