/// <summary>
/// Receives font tables through one Write overload per table type, eleven in all, from head, hhea
/// and maxp through glyf and kern. The compiler picks the overload from the argument's static type.
/// </summary>
internal interface IFontSink
{
    void Write(HeadTable p0);
    void Write(HheaTable p0);
    void Write(MaxpTable p0);
    void Write(Os2Table p0);
    void Write(PostTable p0);
    void Write(NameTable p0);
    void Write(CmapTable p0);
    void Write(HmtxTable p0);
    void Write(LocaTable p0);
    void Write(GlyfTable p0);
    void Write(KernTable p0);
}
