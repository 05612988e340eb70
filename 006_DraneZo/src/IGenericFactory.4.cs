/// <summary>
/// Creates a TResult by name and returns it wrapped in an AsyncResult.
/// </summary>
internal interface IGenericFactory<TResult>
{
    AsyncResult<TResult> Create(string name);
}
