/// <summary>
/// Holds eleven string values, Text1 through Text11, and no logic. The copy constructor assigns
/// each of the eleven fields from another instance. Strings are immutable, so the copy and the
/// source can be changed independently afterward.
/// </summary>
internal sealed class CacheParameterInfo
{
    internal string Text1;
    internal string Text2;
    internal string Text3;
    internal string Text4;
    internal string Text5;
    internal string Text6;
    internal string Text7;
    internal string Text8;
    internal string Text9;
    internal string Text10;
    internal string Text11;
    internal CacheParameterInfo()
    {
    }
    internal CacheParameterInfo(CacheParameterInfo other)
    {
        this.Text1 = other.Text1;
        this.Text2 = other.Text2;
        this.Text3 = other.Text3;
        this.Text4 = other.Text4;
        this.Text5 = other.Text5;
        this.Text6 = other.Text6;
        this.Text7 = other.Text7;
        this.Text8 = other.Text8;
        this.Text9 = other.Text9;
        this.Text10 = other.Text10;
        this.Text11 = other.Text11;
    }
}
