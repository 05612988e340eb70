/// <summary>
/// Stores a path and metadata; CommitName copies the stored path into ancr, and ApplyTarget ignores
/// its argument.
/// </summary>
sealed class NamedEntry2 : ResourceBase
{
    public NamedEntry2(string yamlFilePath, ActionBase3 yamlMetaData)
    {
        ancq = yamlFilePath;
        anco = yamlMetaData;
    }

    public override void ApplyTarget(ActionBase3 yamlMetaData)
    {
    }

    public override void CommitName()
    {
        ancr = ancq;
    }
}
