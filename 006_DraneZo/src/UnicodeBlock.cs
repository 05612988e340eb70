/// <summary>
/// Inclusive character range tagged with a FeatureSet; the two-argument constructor tags it
/// Unknown. Contains checks both ends, so 'A' (65) falls in BasicLatin (0 to 127) and 128 falls
/// only in Latin1Supplement. IsUndefined is true when either bound is -1, as in Unknown. All lists
/// the eight named blocks, leaving out Unknown, and is not ordered by range, since Arabic (1536 to
/// 1791) comes after Thai (3584 to 3711).
/// </summary>
internal sealed class UnicodeBlock {
    public int rangeStart;
    public int rangeEnd;
    public FeatureSet script;
    public UnicodeBlock(int start, int end, FeatureSet blockScript) {
        rangeStart = start;
        rangeEnd = end;
        script = blockScript;
    }
    public UnicodeBlock(int start, int end) {
        rangeStart = start;
        rangeEnd = end;
        script = FeatureSet.Unknown;
    }
    public static UnicodeBlock Unknown = new UnicodeBlock(-1, -1, FeatureSet.Unknown);
    public static UnicodeBlock BasicLatin = new UnicodeBlock(0, 127, FeatureSet.BasicLatin);
    public static UnicodeBlock Latin1Supplement = new UnicodeBlock(128, 255, FeatureSet.Latin1Supplement);
    public static UnicodeBlock LatinExtendedA = new UnicodeBlock(256, 383, FeatureSet.LatinExtendedA);
    public static UnicodeBlock LatinExtendedB = new UnicodeBlock(384, 591, FeatureSet.LatinExtendedB);
    public static UnicodeBlock Devanagari = new UnicodeBlock(2304, 2431, FeatureSet.Devanagari);
    public static UnicodeBlock Telugu = new UnicodeBlock(3072, 3199, FeatureSet.Telugu);
    public static UnicodeBlock Thai = new UnicodeBlock(3584, 3711, FeatureSet.Thai);
    public static UnicodeBlock Arabic = new UnicodeBlock(1536, 1791, FeatureSet.Arabic);
    public static readonly UnicodeBlock[] All = new UnicodeBlock[]{BasicLatin, Latin1Supplement, LatinExtendedA, LatinExtendedB, Devanagari, Telugu, Thai, Arabic};
    public bool Contains(char value) {
        if (value < rangeStart) {
            return false;
        }
        return value <= rangeEnd;
    }
    public bool IsUndefined() {
        if (rangeStart == -1) {
            return true;
        }
        return rangeEnd == -1;
    }
}
