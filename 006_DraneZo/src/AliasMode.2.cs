/// <summary>
/// Two-state enumeration; None is 0, so it is the default value.
/// </summary>
enum AliasMode {
    None,

    Aliased,
}
