/// <summary>
/// Variable store that gives a value, a typed view of that value and a presence check.
/// </summary>
internal interface IMetadataSource : IVariableStore, vts
{
    object GetValueAs<T>();
    bool HasValue();
    object GetValue();
}
