/// <summary>
/// Value type of sixteen int fields, Field0 to Field15; assignment copies all sixteen.
/// </summary>
internal struct IntBlock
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

/// <summary>
/// Callback type taking a name, the current ColorScheme and an array of candidates, and returning a
/// ColorScheme.
/// </summary>
internal delegate ColorScheme ProcessCallback(string name, ColorScheme current, ColorScheme[] candidates);
