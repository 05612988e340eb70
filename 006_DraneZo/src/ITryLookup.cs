/// <summary>
/// Try-pattern lookup of a Token by any object key within a sat scope; token is meaningful only
/// when it returns true.
/// </summary>
internal interface ITryLookup
{
    bool TryGet(sat scope, object key, out Token token);
}
