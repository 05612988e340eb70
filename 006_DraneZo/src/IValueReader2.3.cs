/// <summary>
/// Tries to read under the given flags and reports the current flags.
/// </summary>
internal interface IValueReader2
{
    bool TryRead(ObjectFlags flags);

    ObjectFlags Current();
}
