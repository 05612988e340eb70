/// <summary>
/// Reports whether the implementer is read-only.
/// </summary>
internal interface IReadOnlyFlag
{
    bool IsReadOnly();
}
