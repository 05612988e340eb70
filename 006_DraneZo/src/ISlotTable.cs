/// <summary>
/// Holds double values by int slot, with count, capacity, a slot presence test, two bool-returning
/// setters and a qnd entry array.
/// </summary>
interface ISlotTable
{
    
    int GetCount();
    
    int GetCapacity();
    
    double GetValue(int p0);
    
    bool SetValue(int p0, double p1);
    
    bool TrySetValue(int p0, double p1);
    
    bool HasSlot(int p0);
    
    qnd[] GetEntries();
}
