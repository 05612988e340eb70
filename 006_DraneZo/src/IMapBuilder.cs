/// <summary>
/// Builds a named ifp from source and target arrays of wur or of uint, or from two uint-keyed wur
/// dictionaries.
/// </summary>
internal interface IMapBuilder
{
    ifp Build(wur[] source, wur[] target, string name);
    ifp Build(uint[] source, uint[] target, string name);
    ifp Build(System.Collections.Generic.IDictionary<uint, wur> source, System.Collections.Generic.IDictionary<uint, wur> target, string name);
}
