/// <summary>
/// Lazily builds and caches three border arrays, a CubeLut and an AffineTransform. Each is created
/// on the first call to its Load method and returned unchanged after that, and each Get method
/// returns the cached field, or null if its Load has not run. Array lengths come from FirstCount or
/// SecondCount as chosen by UseFirst, so the counts and UseFirst must be set before the first Load.
/// </summary>
internal abstract class TableStyleBase : RecordEntry4 {
    protected byte FirstCount;
    protected byte SecondCount;
    protected CurveInterpolator2[] CachedFirstBorders;
    protected CurveInterpolator2[] CachedSecondBorders;
    protected CurveInterpolator2[] CachedAllBorders;
    private CubeLut padding;
    private AffineTransform tabStops;
    protected bool UseFirst = true;
    private ColorSpaceSignature firstDataKind = ColorSpaceSignature.UnknownData;
    private ColorSpaceSignature secondDataKind = ColorSpaceSignature.UnknownData;

    protected TableStyleBase() {
    }

    public CurveInterpolator2[] LoadFirstBorders() {
        if (CachedFirstBorders == null) {
            // The test here is inverted compared with the other two arrays. With UseFirst true
            // (the default), FirstCount 3 and SecondCount 1, this array has length 1 while the
            // second and all-border arrays have length 3.
            CachedFirstBorders = new CurveInterpolator2[!UseFirst ? FirstCount : SecondCount];
        }
        return CachedFirstBorders;
    }

    /// <summary>
    /// The two bytes are used only on the first call; later calls return the cached table whatever
    /// they pass. LoadTabStops treats its values the same way.
    /// </summary>
    public CubeLut LoadPadding(byte first, byte second) {
        if (padding == null) {
            padding = CubeLut.Create(FirstCount, SecondCount, first, second);
        }
        return padding;
    }

    public CurveInterpolator2[] LoadSecondBorders() {
        if (CachedSecondBorders == null) {
            CachedSecondBorders = new CurveInterpolator2[UseFirst ? FirstCount : SecondCount];
        }
        return CachedSecondBorders;
    }

    public AffineTransform LoadTabStops(float[] values) {
        if (tabStops == null) {
            tabStops = new AffineTransform(values);
        }
        return tabStops;
    }

    public CurveInterpolator2[] LoadAllBorders() {
        if (CachedAllBorders == null) {
            CachedAllBorders = new CurveInterpolator2[UseFirst ? FirstCount : SecondCount];
        }
        return CachedAllBorders;
    }

    public virtual void SetDataKinds(ColorSpaceSignature first, ColorSpaceSignature second) {
        firstDataKind = first;
        secondDataKind = second;
    }

    public bool IsUseFirst() {
        return UseFirst;
    }

    public byte GetFirstCount() {
        return FirstCount;
    }

    public byte GetSecondCount() {
        return SecondCount;
    }

    public CurveInterpolator2[] GetFirstBorders() {
        return CachedFirstBorders;
    }

    public CurveInterpolator2[] GetSecondBorders() {
        return CachedSecondBorders;
    }

    public CurveInterpolator2[] GetAllBorders() {
        return CachedAllBorders;
    }

    public CubeLut GetPadding() {
        return padding;
    }

    public AffineTransform GetTabStops() {
        return tabStops;
    }

    /// <summary>
    /// The base class reports false regardless of what SetDataKinds stored.
    /// </summary>
    public virtual bool HasDataKinds() {
        return false;
    }
}
