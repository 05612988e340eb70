/// <summary>
/// Disposable opener that returns an ArchiveEntry for a string and a bool.
/// </summary>
internal interface IStreamOpener : System.IDisposable {
ArchiveEntry Open(string p0, bool p1);
}
