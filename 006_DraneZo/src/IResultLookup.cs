/// <summary>
/// Token lookup keyed by a Matcher with a gse or any object. TryUpdateResult takes the Token by
/// ref, so the caller passes one in and may get it changed.
/// </summary>
internal interface IResultLookup
{
    bool TryGetResult(Matcher p0, gse p1, out Token p2);
    bool TryUpdateResult(Matcher p0, gse p1, ref Token p2);
    bool TryGetResultFor(Matcher p0, object p1, out Token p2);
    bool IsValid(Token p0);
}
