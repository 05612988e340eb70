/// <summary>
/// Registry of style appliers and niw styles that returns sji metadata for each type.
/// </summary>
internal interface IMetadataResolver {
    void AddStyleApplier(IStyleApplier2 applier);
    void RemoveStyleApplier(IStyleApplier2 applier);
    bool IsResolved();
    void Register(niw style);
    sji GetMetadata(System.Type type);
}
