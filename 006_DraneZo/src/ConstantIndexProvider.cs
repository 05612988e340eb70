/// <summary>
/// Returns the integer passed to the constructor, unchanged, on every call of its single method.
/// </summary>
internal sealed class ConstantIndexProvider : bya
{
private int value;

public ConstantIndexProvider(int index)
{
value = index;
}

public int __n8cea5449398e0850cdedfc0f()
{
return value;
}
}
