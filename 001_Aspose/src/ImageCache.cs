/// <summary>
/// Holds a Hashtable named entries, which the constructor sets to a new, empty table.
/// </summary>
internal sealed class ImageCache
{
	internal System.Collections.Hashtable entries = new System.Collections.Hashtable();
	internal ImageCache()
	{
		entries = new System.Collections.Hashtable();
	}
}
