/// <summary>
/// Abstract factory creating a result set of IFileEntry2 items.
/// </summary>
internal abstract class ResultFactory
{
    internal abstract ResultSet<IFileEntry2> CreateResults();
}
