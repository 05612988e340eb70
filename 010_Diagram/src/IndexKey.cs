/// <summary>
/// Key that pairs an index with a flag byte. Equality, the == and != operators and the hash code
/// use only the index, so keys with the same index and different flags are equal and hash alike.
/// </summary>
internal struct IndexKey {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private int index;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly byte flag;

    /// <summary>
    /// Chaining to this() first gives every field its default value, which lets the constructor
    /// call the instance method SetIndex.
    /// </summary>
    public IndexKey(int value, byte flagValue) : this() {
        SetIndex(value);
        flag = flagValue;
    }

    [MarkerAttribute4]
    public int GetIndex() {
        return index;
    }

    public void SetIndex(int value) {
        index = value;
    }

    [MarkerAttribute4]
    public byte GetFlag() {
        return flag;
    }

    public override bool Equals(object obj) {
        // An object that is not an IndexKey, including null, is never equal.
        if (obj is IndexKey) {
            IndexKey other = (IndexKey)obj;
            return MatchesIndex(other);
        }
        return false;
    }

    public bool MatchesIndex(IndexKey other) {
        return other.GetIndex() == GetIndex();
    }

    public static bool operator ==(IndexKey left, IndexKey right) {
        return left.MatchesIndex(right);
    }

    public static bool operator !=(IndexKey left, IndexKey right) {
        return !(left == right);
    }

    public override int GetHashCode() {
        return GetIndex().GetHashCode();
    }

    public override string ToString() {
        return GetIndex().ToString();
    }
}
