/// <summary>
/// Extends ISlotTable with the position for a uint, the value and index list at a position, and
/// Assign overloads taking a uint, int, char or long value.
/// </summary>
internal interface ISlotIndex : ISlotTable
{
    int GetPosition(uint p0);
    uint GetValueAt(int p0);
    System.Collections.Generic.List<uint> GetIndicesAt(int p0);
    void Assign(uint p0, int p1);
    void Assign(uint p0, uint p1);
    void Assign(uint p0, char p1);
    void Assign(uint p0, long p1);
}
