/// <summary>
/// Selects between two document modes, Xhtml as zero and Html5 as one.
/// </summary>
internal enum DocumentMode
{
    Xhtml = 0,
    Html5 = 1,
}
