/// <summary>
/// Takes an error code with its exception and returns a result object.
/// </summary>
internal interface IErrorHandler {
    object HandleError(int code, System.Exception exception);
}
