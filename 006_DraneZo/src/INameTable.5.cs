/// <summary>
/// Name table contract mapping uint codes to names, with a count, index-based lookup and lookup by
/// name.
/// </summary>
internal interface INameTable
{
    int CountOf(uint p0);
    string GetName(uint p0, int p1);
    string GetName(uint p0);
    uint GetCode(string p0, int p1);
    int IndexOf(string p0);
    uint GetCode(string p0);
}
