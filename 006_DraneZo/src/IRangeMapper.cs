/// <summary>
/// Looks up ttr items by int index, or by float position where it also returns the index, and
/// scales or adjusts floats.
/// </summary>
interface IRangeMapper
{
    bool HasValue();
    
    ttr GetItem(int p0);
    
    System.Tuple<int, ttr> FindItem(float p0);
    
    float GetScale(int p0);
    
    float Adjust(float p0);
}
