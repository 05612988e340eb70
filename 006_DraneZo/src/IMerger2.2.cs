/// <summary>
/// Merges two arrays of Operand or of uint, or two uint-keyed Operand dictionaries, under a name
/// into BoxOptions.
/// </summary>
internal interface IMerger2
{
    BoxOptions Merge(Operand[] first, Operand[] second, string name);
    BoxOptions Merge(uint[] first, uint[] second, string name);
    BoxOptions Merge(System.Collections.Generic.IDictionary<uint, Operand> first, System.Collections.Generic.IDictionary<uint, Operand> second, string name);
}
