/// <summary>
/// Exports an ExportSource into an ItemCollection11.
/// </summary>
internal interface IObjectFactory
{
ItemCollection11 Export(ExportSource source);
}
