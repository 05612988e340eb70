/// <summary>
/// Defines several markup language versions of an HTML document.
/// </summary>
internal enum MarkupFormat : int
{
    /// <summary>
    /// Describes an Extensible Hyper-Text Markup Language version of HTML (XHTML).
    /// </summary>
    Xhtml = 0,

    /// <summary>
    /// Describes a Hyper-Text Markup Language version 5 of HTML.
    /// </summary>
    Html5
}
