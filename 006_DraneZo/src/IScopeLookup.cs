/// <summary>
/// Try-style lookup of a Handle by descriptor and key, returning whether one was found.
/// </summary>
internal interface IScopeLookup
{
    bool TryLookup(Descriptor descriptor, object key, out Handle handle);
}
