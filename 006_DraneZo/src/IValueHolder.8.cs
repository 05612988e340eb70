/// <summary>
/// Variable store whose generic GetValue still returns object, so callers must cast the result.
/// </summary>
internal interface IValueHolder : IVariableStore, vts
{
    object GetValue<T>();
}
