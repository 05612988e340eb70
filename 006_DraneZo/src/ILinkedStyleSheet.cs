/// <summary>
/// Extends a style sheet with a cursor and a flag telling whether it is alternate.
/// </summary>
internal interface ILinkedStyleSheet : IStyleSheet, IXmlCursor
{
    bool IsAlternate();
}
