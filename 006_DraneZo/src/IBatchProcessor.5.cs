/// <summary>
/// Processes an array of ngk-derived items; T is contravariant, so a processor for a base type also
/// accepts arrays of a derived type.
/// </summary>
internal interface IBatchProcessor<in T> where T : ngk {
void Process(T[] items);
}
