/// <summary>
/// Tries to match a DomElement, taking a ref argument that the call may update.
/// </summary>
internal interface ITokenMatcher
{
    bool TryMatch(DomElement p0, ref pe p1);
    bool TryMatchSpan(DomElement p0, ref IObservable p1);
}
