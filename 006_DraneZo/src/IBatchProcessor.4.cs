/// <summary>
/// Contravariant batch contract that takes an array of ncl-derived items per call.
/// </summary>
internal interface IBatchProcessor<in T>
where T: ncl
{
	void Process(T[] items);
}
