/// <summary>
/// Creates a tagged block preset to tag 2215, with no other state.
/// </summary>
internal sealed class DefaultConfig : TaggedBlock {
    internal DefaultConfig() {
        SetTag((short)2215);
    }
}
