/// <summary>
/// Holds a binary record made of a packed header followed by four 32-bit integers. ReadContent
/// passes the filter from CreateDefaults and the stream to RecordFilter.Matches, lets the header
/// read itself, then reads the integers in the order first, second, third, fourth. WriteContent
/// writes them in that same order, so both methods must change together. The stream order differs
/// from the order the fields are declared in. The header written is the one CreateBody returns,
/// which by default is built fresh from CreateDefaults and can be overridden by subclasses.
/// </summary>
internal class BinaryHeaderRecord2 : BinaryRecord10
{
    private int firstValue;
    private int thirdValue;
    private int fourthValue;
    private int secondValue;
    private PackedHeader3 body = new PackedHeader3();
    public BinaryHeaderRecord2() { }
    internal PackedHeader3 GetBody()
    {
        return body;
    }
    internal int GetFirstValue()
    {
        return firstValue;
    }
    internal void SetFirstValue(int a)
    {
        firstValue = a;
    }
    internal int GetThirdValue()
    {
        return thirdValue;
    }
    internal void SetThirdValue(int a)
    {
        thirdValue = a;
    }
    internal int GetFourthValue()
    {
        return fourthValue;
    }
    internal void SetFourthValue(int a)
    {
        fourthValue = a;
    }
    internal int GetSecondValue()
    {
        return secondValue;
    }
    internal void SetSecondValue(int a)
    {
        secondValue = a;
    }
    public static RecordFilter CreateDefaults()
    {
        RecordFilter a = new RecordFilter();
        a.SetSecondShort(0);
        a.SetFirstShort(0);
        a.SetInt(61455);
        a.SetLong(16L);
        return a;
    }
    protected override void ReadContent(System.IO.BinaryReader a)
    {
        RecordFilter.Matches(CreateDefaults(), a);
        GetBody().ReadFrom(a);
        SetFirstValue(a.ReadInt32());
        SetSecondValue(a.ReadInt32());
        SetThirdValue(a.ReadInt32());
        SetFourthValue(a.ReadInt32());
    }
    protected override void WriteContent(System.IO.BinaryWriter a)
    {
        CreateBody().WriteTo(a);
        a.Write(GetFirstValue());
        a.Write(GetSecondValue());
        a.Write(GetThirdValue());
        a.Write(GetFourthValue());
    }
    protected virtual PackedHeader3 CreateBody()
    {
        return CreateDefaults().Build();
    }
}
