/// <summary>
/// Unwrap returns the object this wrapper encloses.
/// </summary>
internal interface IWrapper
{
    object Unwrap();
}
