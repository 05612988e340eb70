/// <summary>
/// Holds an ordered array of non-null IFilter items and encodes them as a DER sequence when opened.
/// Static factories build a chain from an object or a source expression via Asn1Collection.
/// </summary>
internal sealed class FilterChain : WritableContent {
    private readonly IFilter[] filters;

    public FilterChain(IFilter[] items) {
        // The array is viewed as object[] for the null check: a null array or any null element
        // throws, and the array itself is kept without copying.
        object[] values = items;
        if (ArrayCopier.IsNullOrContainsNull(values)) {
            throw new System.ArgumentNullException(StringTable.GetString(-301987951), StringTable.GetString(-301979681));
        }

        filters = items;
    }

    public FilterChain(IFilter item) {
        filters = new IFilter[]{item ?? throw new System.ArgumentNullException(StringTable.GetString(-301987954))};
    }

    public static FilterChain FromObject(object value) {
        if (value == null) {
            return null;
        }

        FilterChain chain = value as FilterChain;
        if (chain != null) {
            return chain;
        }

        return new FilterChain(Asn1Collection.FromObject(value));
    }

    public static FilterChain FromSourceInclusive(CellRangeExpression source, bool explicitly) {
        return new FilterChain(Asn1Collection.FromStream(source, explicitly));
    }

    public static FilterChain FromSourceExclusive(CellRangeExpression source, bool explicitly) {
        return new FilterChain(Asn1Collection.FromStreamOptional(source, explicitly));
    }

    /// <summary>
    /// Callers get a shallow clone, so replacing entries in it leaves the chain's own array
    /// unchanged.
    /// </summary>
    public IFilter[] GetFilters() {
        return (IFilter[]) filters.Clone();
    }

    public override BinaryObject Open() {
        WritableContent[] items = filters;
        return new DerSequence(items);
    }
}
