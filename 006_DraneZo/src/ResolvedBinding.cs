/// <summary>
/// Holds the result of resolving a binding: a value mapper, entry flags, an index array and an
/// optional joining type. Each one is set once through a private setter in the constructor and is
/// read back through an internal getter.
/// </summary>
internal sealed class ResolvedBinding {
    private ValueMapper mapper;
    private EntryFlags flags;
    private int[] indices;
    private System.Nullable<JoiningType2> joiningType;
    public ResolvedBinding(ValueMapper mapper, EntryFlags flags, int[] indices, System.Nullable<JoiningType2> joiningType) {
        SetMapper(mapper);
        SetFlags(flags);
        SetIndices(indices);
        SetJoiningType(joiningType);
    }
    internal ValueMapper GetMapper() {
        return mapper;
    }
    private void SetMapper(ValueMapper value) {
        mapper = value;
    }
    internal EntryFlags GetFlags() {
        return flags;
    }
    private void SetFlags(EntryFlags value) {
        flags = value;
    }
    /// <summary>
    /// Returns the stored array reference, so any change a caller makes to its elements is also
    /// seen by this binding.
    /// </summary>
    internal int[] GetIndices() {
        return indices;
    }
    private void SetIndices(int[] value) {
        indices = value;
    }
    /// <summary>
    /// Null when the constructor was given no joining type.
    /// </summary>
    internal System.Nullable<JoiningType2> GetJoiningType() {
        return joiningType;
    }
    private void SetJoiningType(System.Nullable<JoiningType2> value) {
        joiningType = value;
    }
}
