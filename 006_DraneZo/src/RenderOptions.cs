/// <summary>
/// Plain holder of eight public int fields, Flags0 through Flags7.
/// </summary>
internal sealed class RenderOptions
{
    public int Flags0;
    public int Flags1;
    public int Flags2;
    public int Flags3;
    public int Flags4;
    public int Flags5;
    public int Flags6;
    public int Flags7;
}
