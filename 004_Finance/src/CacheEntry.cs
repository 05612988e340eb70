/// <summary>
/// Holds one cached key and value plus a long timestamp.
/// </summary>
sealed class CacheEntry {
	internal object key;


	internal object value;


	internal long timestamp;
	public CacheEntry()
	        {
	}
}
