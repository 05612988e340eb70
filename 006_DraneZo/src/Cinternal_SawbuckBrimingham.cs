/// <summary>
/// Declares a generic converter that yields RuleValue results, and an abstract acceptor that tests
/// candidates.
/// </summary>
internal interface IConverter3<TSource, TResult> : IConfigReader, IGenericCache, IReadyNotifier2 {
    RuleValue<TResult> Convert(TSource value);
}
internal abstract class Acceptor : DisposableBase {
    public abstract bool Accepts(AcceptCandidate candidate);
}
