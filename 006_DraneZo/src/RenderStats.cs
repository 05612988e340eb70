/// <summary>
/// Mutable per-run counters for pages, objects, triangles, cache hits and misses, retries and
/// errors. It also records ticks, byte sizes and long start and end times.
/// </summary>
internal sealed class RenderStats
{
	public int PageCount;
	public long ElapsedTicks;
	public int ObjectCount;
	public int TriangleCount;
	public long MemoryBytes;
	public long PeakBytes;
	public int CacheHits;
	public int CacheMisses;
	public int Retries;
	public long StartTime;
	public int Errors;
	public long EndTime;
}
