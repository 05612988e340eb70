/// <summary>
/// Attaches and detaches ObserverEntry observers as a symmetric pair of calls.
/// </summary>
internal interface IObserverRegistry2 {
    void Attach(ObserverEntry observer);
    void Detach(ObserverEntry observer);
}
