/// <summary>
/// Three public long offsets, first, second and third, grouped in one object.
/// </summary>
internal sealed class TableOffsets
{
    public long FirstOffset;

    public long SecondOffset;

    public long ThirdOffset;
}
