/// <summary>
/// Mutable holder whose fields start as null, false, 0, -1 and -255 until a caller sets them.
/// </summary>
internal sealed class PendingState
{
    internal string _xml_version = null;
    internal bool _hasValue;
    internal int _count;
    internal int _encoding = -1;
    internal int _standalone = -255;
}
