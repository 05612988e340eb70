/// <summary>
/// Looks up a field by name, returning a FieldMatch of T.
/// </summary>
internal interface IFieldFinder<T>
{
    FieldMatch<T> Find(string name);
}
