/// <summary>
/// Factory whose generic Create returns object, so callers must cast to T.
/// </summary>
internal interface IGenericFactory: gas, zhn
{
    object Create<T>();
}
