using System;

/// <summary>
/// Property font-variant keyword enumeration based on known CSS properties.
/// </summary>
internal struct FontVariant : IKeywordValue2, IKeywordValue, IEquatable<IKeywordValue2>, IEquatable<FontVariant> {
    public const string Name = "font-variant";
    // Значение перечисления stored в виде byte для экономии памяти.
    private readonly byte value;
    // Конструктор создает экземпляр структуры со значением перечисления 
    private FontVariant(byte value) {
        this.value = value;
    }
    /// <summary>
    /// Standard rendering without font variations.
    /// </summary>
    public static readonly FontVariant Normal = new FontVariant(default);
    /// <summary>
    /// Display text as small caps.
    /// </summary>
    public static readonly FontVariant SmallCaps = new FontVariant(1);
    /// <summary>
    /// Small capitals for both uppercase and lowercase letters.
    /// </summary>
    public static readonly FontVariant AllSmallCaps = new FontVariant(2);
    public static readonly FontVariant PetiteCaps = new FontVariant(3);
    public static readonly FontVariant AllPetiteCaps = new FontVariant(4);
    /// <inheritdoc />
    public bool Equals(FontVariant other) => value == other.value;
    /// <inheritdoc />
    public override bool Equals(object obj) =>
        !Guard.IsNull(obj) && obj is FontVariant && Equals((FontVariant)obj);
    /// <inheritdoc />
    public override int GetHashCode() => value.GetHashCode();
    /// <inheritdoc />
    public static bool operator ==(FontVariant a, FontVariant b) => a.Equals(b);
    /// <inheritdoc />
    public static bool operator !=(FontVariant a, FontVariant b) => !a.Equals(b);
    /// <summary>
    /// Try to create an instance of the structure from string using keyword mapping.
    /// </summary>
    /// <param name="keyword">Keyword (case-insensitive).</param>
    public static FontVariant? TryFromKeyword(string keyword) {
        // Return early because ToLowerInvariant on a null keyword would throw.
        if (StringUtil.IsNullOrEmpty(keyword)) {
            return null;
        }
        // Case and leading or trailing whitespace are ignored here. The comparisons below use
        // ordinal ==, so the looked-up strings must already be lowercase and trimmed to match.
        var normalized = keyword.ToLowerInvariant().Trim();
        if (normalized == StringTable.Lookup(2080163843)) {
            return Normal;
        }
        if (normalized == StringTable.Lookup(2080307362)) {
            return SmallCaps;
        }
        if (normalized == StringTable.Lookup(2080190613)) {
            return AllSmallCaps;
        }
        if (normalized == StringTable.Lookup(2080190631)) {
            return PetiteCaps;
        }
        if (normalized == StringTable.Lookup(2080190673)) {
            return AllPetiteCaps;
        }
        // Null means the keyword is not recognized.
        return null;
    }
}
