/// <summary>
/// Maps uint indices and handles to Operand entries. It has a settable uint range and a search by
/// nex key that starts from a given index.
/// </summary>
internal interface IHandleTable
{
    uint GetIndex(Operand operand);

    void SetRange(uint start, uint end);

    Operand GetEntry(uint index);

    Operand Lookup(uint handle);

    Operand Find(nex key, uint start);
}
