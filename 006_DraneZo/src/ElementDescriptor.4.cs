/// <summary>
/// Describes one element kind: a name from StringTable, kind value 216, not a container, and a
/// registry of ten string and code pairs. The static constructor fills that registry once before
/// the class is first used. Registry hands out the static map, and DefaultKey returns the code
/// passed in the first registration.
/// </summary>
internal sealed class ElementDescriptor : DescriptorBase {
    /// <summary>
    /// Static, so every descriptor instance shares this one map.
    /// </summary>
    private static ValueMap<ResultCode> codes;

    static ElementDescriptor() {
        codes = new ValueMap<ResultCode>();
        // Ten calls in all, each passing a StringTable string and a KnownCodes value; this first
        // code is also DefaultKey.
        codes.gviu(StringTable.bcuv(516007341), KnownCodes.brqy);
        codes.gviu(StringTable.bcuv(515976364), KnownCodes.brux);
        codes.gviu(StringTable.bcuv(516014614), KnownCodes.bruy);
        codes.gviu(StringTable.bcuv(516014617), KnownCodes.bruz);
        codes.gviu(StringTable.bcuv(516014700), KnownCodes.brva);
        codes.gviu(StringTable.bcuv(516014704), KnownCodes.brvb);
        codes.gviu(StringTable.bcuv(516014659), KnownCodes.brvc);
        codes.gviu(StringTable.bcuv(516014765), KnownCodes.brvd);
        codes.gviu(StringTable.bcuv(516014678), KnownCodes.brve);
        codes.gviu(StringTable.bcuv(516014682), KnownCodes.brvf);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string Name() {
        return StringTable.bcuv(516257241);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ElementKind Kind() {
        return (ElementKind) 216;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsContainer() {
        return false;
    }

    /// <summary>
    /// Matches the code given in the first registration in the static constructor.
    /// </summary>
    public override ResultCode DefaultKey() {
        return KnownCodes.brqy;
    }

    public override ValueMap<ResultCode> Registry() {
        return codes;
    }
}
