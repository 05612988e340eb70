/// <summary>
/// Sealed, mutable record of twelve numbered fields, seven of type int and five of type long, all
/// zero on a new instance.
/// </summary>
sealed class NativeHeaderInfo
{
    public int Value01;
    public long Value02;
    public int Value03;
    public int Value04;
    public long Value05;
    public long Value06;
    public int Value07;
    public int Value08;
    public int Value09;
    public long Value10;
    public int Value11;
    public long Value12;
}
