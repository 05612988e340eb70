/// <summary>
/// Kinds of class member, with None as the zero default.
/// </summary>
internal enum MemberKind {
    None,
    Get,
    Set,
    Init,
    Constructor,
    Method,
    Property
}
