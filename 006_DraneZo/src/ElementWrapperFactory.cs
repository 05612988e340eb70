/// <summary>
/// Keyed cache whose CreateValue builds a TextSegment8 directly from its CellKey2, shared through a
/// single static instance.
/// </summary>
internal sealed class ElementWrapperFactory : KeyedCache<CellKey2, TextSegment8> {
    private static readonly ElementWrapperFactory instance = new ElementWrapperFactory();
    internal static ElementWrapperFactory GetInstance() {
        return instance;
    }
    protected override TextSegment8 CreateValue(CellKey2 key) {
        return new TextSegment8(key);
    }
}
