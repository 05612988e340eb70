/// <summary>
/// Plain mutable holder; data is null until a caller assigns an array.
/// </summary>
internal sealed class PayloadHolder
{
    public byte[] data;
}
