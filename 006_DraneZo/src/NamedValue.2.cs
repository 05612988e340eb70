/// <summary>
/// Abstract huy subtype that makes each subclass supply a string Key.
/// </summary>
internal abstract class NamedValue : huy
{
    internal abstract global::System.String Key();
}
