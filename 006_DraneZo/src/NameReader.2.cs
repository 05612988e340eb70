/// <summary>
/// Applier subclass whose derived types must implement ReadName to return a name string.
/// </summary>
internal abstract class NameReader : Applier
{
    internal abstract string   ReadName();
}
