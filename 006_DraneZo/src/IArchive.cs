/*
 * Disposable contract that opens an entry by path, with a flag for creating it.
 */
#pragma warning disable 1591
internal interface IArchive : System.IDisposable
{
	FileLookupResult OpenEntry(string path, bool create);
}
