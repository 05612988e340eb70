using System;

/// <summary>
/// Property clear keyword enumeration based on known CSS properties.
/// </summary>
internal struct ClearValue : IKeywordValue2, IKeywordValue, IEquatable<IKeywordValue2>, IEquatable<ClearValue> {
    public const string Name = "clear";
    // Значение перечисления stored в виде byte для экономии памяти.
    private readonly byte value;
    // Конструктор создает экземпляр структуры со значением перечисления 
    private ClearValue(byte value) {
        this.value = value;
    }
    /// <summary>
    /// None holds zero, so default(ClearValue) and an unassigned field compare equal to None.
    /// </summary>
    public static readonly ClearValue None = new ClearValue(default);
    /// <summary>
    /// Clears left-floated elements.
    /// </summary>
    public static readonly ClearValue Left = new ClearValue(1);
    /// <summary>
    /// Clears right-floated elements.
    /// </summary>
    public static readonly ClearValue Right = new ClearValue(2);
    public static readonly ClearValue Both = new ClearValue(3);
    public static readonly ClearValue InlineStart = new ClearValue(4);
    public static readonly ClearValue InlineEnd = new ClearValue(5);
    /// <summary>
    /// TryFromKeyword has no branch returning these three, so parsing never yields them.
    /// </summary>
    public static readonly ClearValue Option6 = new ClearValue(6);
    public static readonly ClearValue Option7 = new ClearValue(7);
    public static readonly ClearValue Option8 = new ClearValue(8);
    /// <inheritdoc />
    public bool Equals(ClearValue other) => value == other.value;
    /// <inheritdoc />
    public override bool Equals(object obj) =>
        obj != null && obj is ClearValue && Equals((ClearValue)obj);
    /// <inheritdoc />
    public override int GetHashCode() => value.GetHashCode();
    /// <inheritdoc />
    public static bool operator ==(ClearValue a, ClearValue b) => a.Equals(b);
    /// <inheritdoc />
    public static bool operator !=(ClearValue a, ClearValue b) => !a.Equals(b);
    /// <summary>
    /// Try to create an instance of the structure from string using keyword mapping.
    /// </summary>
    /// <param name="keyword">Keyword.</param>
    public static ClearValue? TryFromKeyword(string keyword) {
        // Matching is ordinal and case-insensitive, with no trimming, so surrounding whitespace
        // prevents a match. A null keyword matches no branch and falls through to null.
        if (StringTable.Lookup(2080141810).Equals(keyword, StringComparison.OrdinalIgnoreCase)) {
            return None;
        }
        if (StringTable.Lookup(2080134878).Equals(keyword, StringComparison.OrdinalIgnoreCase)) {
            return Left;
        }
        if (StringTable.Lookup(2080165591).Equals(keyword, StringComparison.OrdinalIgnoreCase)) {
            return Right;
        }
        if (StringTable.Lookup(2080278058).Equals(keyword, StringComparison.OrdinalIgnoreCase)) {
            return Both;
        }
        if (StringTable.Lookup(2080278065).Equals(keyword, StringComparison.OrdinalIgnoreCase)) {
            return InlineStart;
        }
        if (StringTable.Lookup(2080278084).Equals(keyword, StringComparison.OrdinalIgnoreCase)) {
            return InlineEnd;
        }
        // Null means the keyword is not recognized. Each branch is an exact match, so the order of
        // the checks does not change the result.
        return null;
    }
}
