/// <summary>
/// Plain value struct of thirteen uint fields and one ushort (Field5); copying it duplicates every
/// field, so nothing is shared.
/// </summary>
internal struct BitmapHeader
{
    internal uint Field1;

    internal uint Field2;

    internal uint Field3;

    internal uint Field4;

    internal ushort Field5;

    internal uint Field6;

    internal uint Field7;

    internal uint Field8;

    internal uint Field9;

    internal uint Field10;

    internal uint Field11;

    internal uint Field12;

    internal uint Field13;

    internal uint Field14;
}
