/// <summary>
/// Abstract base with two members that subclasses implement: Wrap takes a Stream and returns a
/// Stream, and Process takes a gbl.
/// </summary>
internal abstract class Filter
{
    [global::smb(true)]
    internal abstract global::System.IO.Stream Wrap(
        global::System.IO.Stream p0);

    [global::smb(true)]
    internal abstract void Process(
        global::gbl p0);
}
