/// <summary>
/// Value type of sixteen int fields, 64 bytes in all; every copy copies all sixteen, so pass it by
/// ref where copying costs matter.
/// </summary>
internal struct LayoutBlock
{
    public int Field0;
    public int Field1;
    public int Field2;
    public int Field3;
    public int Field4;
    public int Field5;
    public int Field6;
    public int Field7;
    public int Field8;
    public int Field9;
    public int Field10;
    public int Field11;
    public int Field12;
    public int Field13;
    public int Field14;
    public int Field15;
}
