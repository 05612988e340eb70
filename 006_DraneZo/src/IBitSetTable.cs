/// <summary>
/// Works with uint values and int index lists: GetIndices and Pack convert between them, Mask and
/// Masks turn indices into uint values, CountBits and Describe inspect a uint, and the Set and Or
/// overloads take a uint with int, uint, char, long or index collection arguments.
/// </summary>
interface IBitSetTable : lbt
{
    string Describe(uint p0);
    System.Collections.Generic.List<int> GetIndices(uint p0);
    int CountBits(uint p0);
    uint Pack(System.Collections.Generic.List<int> p0);
    uint Mask(int p0);
    System.Collections.Generic.List<uint> Masks(System.Collections.Generic.List<int> p0);
    System.Collections.Generic.List<uint> Masks(int p0);
    void Set(uint p0, int p1);
    void Set(uint p0, uint p1);
    void Set(uint p0, char p1);
    void Set(uint p0, long p1);
    void Set(uint p0, System.Collections.Generic.List<int> p1);
    void Set(uint p0, int[] p1);
    void Or(uint p0, int p1);
    void Or(uint p0, System.Collections.Generic.List<int> p1);
}
