/// <summary>
/// An abstract factory for dpl objects: a default one, a symbolic one, or one built from paired
/// source and target glyphs, codes or maps under a name, with internal members that return
/// FontFormat arrays.
/// </summary>
internal abstract class IFontFactory3 {
    public abstract dpl CreateDefault();
    public abstract dpl CreateSymbolic();
    public abstract dpl CreateFromGlyphs(wur[] sourceGlyphs, wur[] targetGlyphs, string name);
    public abstract dpl CreateFromCodes(uint[] sourceCodes, uint[] targetCodes, string name);
    public abstract dpl CreateFromMap(System.Collections.Generic.IDictionary<uint, wur> sourceMap, System.Collections.Generic.IDictionary<uint, wur> targetMap, string name);
    internal abstract FontFormat[] GetWidths();
    internal abstract FontFormat[] GetDescriptors();
}
