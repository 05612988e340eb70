/// <summary>
/// Filter that transforms one stream into another or wraps a source stream, taking an int mode and
/// object parameters, and reports whether it is reversible.
/// </summary>
internal interface IStreamFilter
{
    FilterOptions GetOptions();
    void Transform(System.IO.Stream input, System.IO.Stream output, int mode, object[] parameters);
    System.IO.Stream CreateStream(System.IO.Stream source, int mode, object[] parameters);
    bool IsReversible();
}
