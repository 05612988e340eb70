/// <summary>
/// Closed set of three named variants, each pairing a label with a level of 2, 3 or 5; the level
/// selects fixed sizes and is passed to CryptoParameterSet.
/// </summary>
internal sealed class KeyVariant {
    private readonly string label;
    private readonly int level;

    /// <summary>
    /// Private, so the three static fields are the only instances and every level hits a case in
    /// the size switches.
    /// </summary>
    private KeyVariant(string name, int value) {
        label = name ?? throw new System.ArgumentNullException(StringTable.GetString(-301848985));
        level = value;
    }

    public static readonly KeyVariant Standard = new KeyVariant(StringTable.GetString(-301848996), 2);
    public static readonly KeyVariant Extended = new KeyVariant(StringTable.GetString(-301849012), 3);
    public static readonly KeyVariant Enhanced = new KeyVariant(StringTable.GetString(-301848644), 5);
    /// <summary>
    /// Declared after the three variants because static initializers run in textual order and the
    /// entries need them non-null.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, KeyVariant> variantsByLabel = new System.Collections.Generic.Dictionary<string, KeyVariant>(){{ Standard.GetLabel(), Standard }, { Extended.GetLabel(), Extended }, { Enhanced.GetLabel(), Enhanced }};

    internal CryptoParameterSet Create(RandomSource3 random) {
        return new CryptoParameterSet(level, random);
    }

    public string GetLabel() {
        return label;
    }

    /// <summary>
    /// Example: Extended has level 3 and gets 4032 here and 1952 from GetSecondaryCapacity; any
    /// other level throws InvalidOperationException.
    /// </summary>
    internal int GetCapacity() {
        switch (level) {
        case 2:
            return 2560;
        case 3:
            return 4032;
        case 5:
            return 4896;
        default: throw new System.InvalidOperationException();
}    
    }

    internal int GetSecondaryCapacity() {
        switch (level) {
        case 2:
            return 1312;
        case 3:
            return 1952;
        case 5:
            return 2592;
        default: throw new System.InvalidOperationException();
}    
    }

    /// <summary>
    /// The same 32 for every variant, independent of level.
    /// </summary>
    internal int GetHeaderLength() {
        return 32;
    }

    public override string ToString() {
        return this.GetLabel();
    }
}
