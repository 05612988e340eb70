/// <summary>
/// Immutable pairing of a display name with a boolean, fixed at construction.
/// </summary>
internal sealed class NamedFlag {
    internal readonly bool IsSet;
    internal readonly string DisplayName;
    internal NamedFlag(string displayName, bool isSet) {
        DisplayName = displayName;
        IsSet = isSet;
    }
}
