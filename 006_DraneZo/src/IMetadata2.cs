/// <summary>
/// Read-only metadata record with kind, flags, id, value text, a start and end span, and a first
/// item.
/// </summary>
internal interface IMetadata2
{
    short GetKind();

    int GetFlags();

    int GetId();

    string GetValue();

    int GetStart();

    int GetEnd();

    INamed2 GetFirst();
}
