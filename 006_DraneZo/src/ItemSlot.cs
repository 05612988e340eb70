/// <summary>
/// Groups a key, a value and an integer index as public fields that can be changed.
/// </summary>
internal sealed class ItemSlot
{
public object Key;
public object Value;
public int Index;
}
