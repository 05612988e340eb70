/// <summary>
/// Imports from an import source and returns a result handle.
/// </summary>
internal interface IImporter
{
    ResultHandle Import(ImportSource source);
}
