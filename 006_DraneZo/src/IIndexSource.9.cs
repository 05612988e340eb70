/// <summary>
/// Returns a List of 64-bit indices.
/// </summary>
internal interface IIndexSource
{
    global::System.Collections.Generic.List<global::System.Int64> GetIndices();
}
