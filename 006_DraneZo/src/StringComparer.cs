/// <summary>
/// Delegate that takes two strings and returns a bool; in global-namespace code, an unqualified
/// StringComparer resolves to it rather than to System.StringComparer.
/// </summary>
internal delegate System.Boolean StringComparer(global::System.String p0, global::System.String p1);
