/// <summary>
/// Sixteen public int fields named only by position, Entry00 to Entry15; because this is a mutable
/// struct, each assignment copies all sixteen values.
/// </summary>
internal struct GlyphMetrics
{
    public int Entry00;
    public int Entry01;
    public int Entry02;
    public int Entry03;
    public int Entry04;
    public int Entry05;
    public int Entry06;
    public int Entry07;
    public int Entry08;
    public int Entry09;
    public int Entry10;
    public int Entry11;
    public int Entry12;
    public int Entry13;
    public int Entry14;
    public int Entry15;
}
