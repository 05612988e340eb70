/// <summary>
/// Creates an instance for a given runtime type and returns it as object, so callers must cast the
/// result.
/// </summary>
internal interface IFactory3
{
    object Create(System.Type p0);
}
