/// <summary>
/// Markup flavor: Xhtml is zero and so the default, Html5 is one.
/// </summary>
internal enum MarkupFlavor : int {
    Xhtml = 0,
    Html5 = 1,
}
