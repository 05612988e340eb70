/// <summary>
/// Identifier value pairing one of four keywords, stored as an index from 0 to 3, with a
/// ReleaseLevel. Parse is the only way to create one here: it matches text ordinally and
/// case-sensitively against the four keyword strings and returns null for anything else. GetKeyword
/// resolves the same string ids back, so Parse(GetKeyword(), level) rebuilds an equal value.
/// Equality, the operators and hashing all compare both the index and the level.
/// </summary>
internal sealed class KeywordValue3 : IdentifierBase, System.IEquatable<KeywordValue3> {
    private readonly byte keywordIndex;
    private readonly ReleaseLevel level;

    private KeywordValue3(byte keywordIndex, ReleaseLevel level) {
        this.keywordIndex = keywordIndex;
        this.level = level;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string __n66900926eb048edff101c1cc() {
        switch (keywordIndex) {
        case 0:
            // Each case fills one shared format string with the keyword's text and the level's
            // default serialization; only the keyword argument differs between cases.
            return string.Format(StringResolver.bsm(-1069119152), (object)StringResolver.bsm(-1069119135), (object)level.SerializeDefault());
        case 1:
            return string.Format(StringResolver.bsm(-1069119152), (object)StringResolver.bsm(-1069119119), (object)level.SerializeDefault());
        case 2:
            return string.Format(StringResolver.bsm(-1069119152), (object)StringResolver.bsm(-1069119228), (object)level.SerializeDefault());
        case 3:
            return string.Format(StringResolver.bsm(-1069119152), (object)StringResolver.bsm(-1069119190), (object)level.SerializeDefault());
        default:
            throw new System.InvalidOperationException();
        }
    }
    public string GetKeyword() {
        switch (keywordIndex) {
        case 0:
            return StringResolver.bsm(-1069119135);
        case 1:
            return StringResolver.bsm(-1069119119);
        case 2:
            return StringResolver.bsm(-1069119228);
        case 3:
            return StringResolver.bsm(-1069119190);
        default:
            throw new System.InvalidOperationException();
        }
    }
    public ReleaseLevel GetValue() {
        return level;
    }
    public bool Equals(KeywordValue3 other) {
        return AreEqual(this, other);
    }
    public override bool Equals(object obj) {
        if (obj == null) {
            return false;
        }
        if ((object)this == obj) {
            return true;
        }
        return obj is KeywordValue3 && Equals((KeywordValue3)obj);
    }
    public override int GetHashCode() {
        // Multiplying by 397 spreads the index before mixing in the level: index 2 with a level
        // hash of 5 gives 794 ^ 5 = 799.
        return keywordIndex * 397 ^ level.GetHashCode();
    }
    public static bool operator ==(KeywordValue3 left, KeywordValue3 right) {
        return AreEqual(left, right);
    }
    public static bool operator !=(KeywordValue3 left, KeywordValue3 right) {
        return !AreEqual(left, right);
    }
    private static bool AreEqual(KeywordValue3 left, KeywordValue3 right) {
        // The reference check first makes two nulls equal; after it, a single null side means
        // unequal.
        if ((object)left == (object)right) {
            return true;
        }
        if ((object)right == null || (object)left == null) {
            return false;
        }
        return left.keywordIndex == right.keywordIndex && left.level == right.level;
    }
    public static bool IsKeyword(string text) {
        // Accepts exactly the four strings Parse recognises, with the same ordinal, case-sensitive
        // test.
        return string.Equals(StringResolver.bsm(-1069119135), text, System.StringComparison.Ordinal) || string.Equals(StringResolver.bsm(-1069119119), text, System.StringComparison.Ordinal) || string.Equals(StringResolver.bsm(-1069119228), text, System.StringComparison.Ordinal) || string.Equals(StringResolver.bsm(-1069119190), text, System.StringComparison.Ordinal);
    }
    public static KeywordValue3 Parse(string text, ReleaseLevel level) {
        if (string.Equals(StringResolver.bsm(-1069119135), text, System.StringComparison.Ordinal)) {
            return new KeywordValue3(0, level);
        }
        if (string.Equals(StringResolver.bsm(-1069119119), text, System.StringComparison.Ordinal)) {
            return new KeywordValue3(1, level);
        }
        if (string.Equals(StringResolver.bsm(-1069119228), text, System.StringComparison.Ordinal)) {
            return new KeywordValue3(2, level);
        }
        if (string.Equals(StringResolver.bsm(-1069119190), text, System.StringComparison.Ordinal)) {
            return new KeywordValue3(3, level);
        }
        return null;
    }
}
