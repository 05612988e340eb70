/// <summary>
/// An integer id together with an optional timestamp and rank, each paired with a flag telling
/// whether it was supplied, plus a level and an active flag that every constructor sets to true.
/// Equality, the == and != operators and the hash code depend on id alone, so two keys that differ
/// only in rank, level or timestamp count as equal. ByRank and ById are shared comparers for
/// sorting by rank or by id.
/// </summary>
internal sealed class SortableKey {
    private int id;

    private int rank;

    private bool hasRank;

    private int level;

    private bool isActive;

    private long timestamp;

    private bool hasTimestamp;

    public SortableKey(int keyId, long keyTimestamp, int keyRank, int keyLevel) {
        id = keyId;
        timestamp = keyTimestamp;
        hasTimestamp = true;
        rank = keyRank;
        hasRank = true;
        level = keyLevel;
        isActive = true;
    }

    /// <summary>
    /// Without a timestamp or rank, both values are stored as 0 and their flags are false; use
    /// HasRankValue and HasTimestampValue to tell a stored 0 apart from a missing one.
    /// </summary>
    public SortableKey(int keyId, int keyLevel) {
        this.id = keyId;
        timestamp = 0;
        hasTimestamp = false;
        rank = 0;
        hasRank = false;
        level = keyLevel;
        isActive = true;
    }

    public SortableKey(int keyId) {
        id = keyId;
        timestamp = 0;
        hasTimestamp = false;
        rank = 0;
        hasRank = false;
        level = 0;
        isActive = true;
    }

    public static RankComparer ByRank = new RankComparer();

    public static IdComparer ById = new IdComparer();

    public bool IsSameKey(SortableKey other) {
        if ((object)other == null) {
            return false;
        }

        // Matches on reference identity or equal id, so keys (7, level 1) and (7, level 3) are the
        // same key.
        return (object)other == this || other.id == id;
    }

    public override bool Equals(object obj) {
        if (obj == null) {
            return false;
        }

        if (obj == this) {
            return true;
        }

        // The exact type check rejects any object that is not precisely a SortableKey.
        if (obj.GetType() != typeof(SortableKey)) {
            return false;
        }

        return IsSameKey((SortableKey)obj);
    }

    /// <summary>
    /// Returning id keeps the hash consistent with Equals, since equal keys always share an id.
    /// </summary>
    public override int GetHashCode() {
        return id;
    }

    /// <summary>
    /// object.Equals returns true for two nulls and false when only one side is null, and otherwise
    /// calls the Equals override, so == never throws on null operands.
    /// </summary>
    public static bool
        operator ==(SortableKey left, SortableKey right) => object.Equals(left, right);

    public static bool
        operator !=(SortableKey left, SortableKey right) => !object.Equals(left, right);

    public int GetId() {
        {
            return id;
        }
    }

    public int GetRank() {
        {
            return rank;
        }
    }

    public bool HasRankValue() {
        {
            return hasRank;
        }
    }

    public int GetLevel() {
        {
            return level;
        }
    }

    public bool IsActiveValue() {
        {
            return isActive;
        }
    }

    public long GetTimestamp() {
        {
            return timestamp;
        }
    }

    public bool HasTimestampValue() {
        {
            return hasTimestamp;
        }
    }

    /// <summary>
    /// Builds a bracketed text with the id rendered as a font table tag, followed by timestamp,
    /// rank and level, each formatted with the same pattern and separated by the same string.
    /// </summary>
    public string DescribeKey() {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append('[')
            .Append(FontTableTags.TagToString(id));
        sb.Append(StringDecoder2.GetString(1580704150));
        sb.Append(string.Format(StringDecoder2.GetString(1580473118), timestamp));
        sb.Append(StringDecoder2.GetString(1580704150));
        sb.Append(string.Format(StringDecoder2.GetString(1580473118), rank));
        sb.Append(StringDecoder2.GetString(1580704150));
        sb.Append(string.Format(StringDecoder2.GetString(1580473118), level));
        sb.Append(']');
        return sb.ToString();
    }

    internal sealed class RankComparer : System.Collections.Generic.IComparer<SortableKey> {
        public int Compare(SortableKey x, SortableKey y) {
            // Orders ascending by rank: ranks 3 and 5 give -2, so the rank-3 key sorts first. Keys
            // without a rank compare as rank 0.
            return x.rank - y.rank;
        }
    }

    internal sealed class IdComparer : System.Collections.Generic.IComparer<SortableKey> {
        public int Compare(SortableKey x, SortableKey y) {
            // Orders ascending by id using the same subtraction as ByRank.
            return x.id - y.id;
        }
    }
}
