/// <summary>
/// Abstract factory for IComparerBase results. It gives empty and default instances, or builds one
/// from two glyph arrays, two uint arrays or two uint-keyed glyph dictionaries together with a
/// name. Handles and Caches each report an array of FontFileFormat values.
/// </summary>
internal abstract class ResultFactory2
{
    public abstract IComparerBase CreateEmpty();
    public abstract IComparerBase CreateDefault();
    public abstract IComparerBase Create(Glyph[] first, Glyph[] second, string name);
    public abstract IComparerBase Create(uint[] first, uint[] second, string name);
    public abstract IComparerBase Create(System.Collections.Generic.IDictionary<uint, Glyph> first, System.Collections.Generic.IDictionary<uint, Glyph> second, string name);
    internal abstract FontFileFormat[] Handles();
    internal abstract FontFileFormat[] Caches();
}
