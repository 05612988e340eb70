/// <summary>
/// Builds an error object from an integer code and an inner exception.
/// </summary>
internal interface IErrorFactory
{
    object CreateError(int code, global::System.Exception inner);
}
