/// <summary>
/// Disposable queue that schedules an Action together with a CancellationToken.
/// </summary>
[Reveal(RevealOrder.Directive)]
internal interface IWorkQueue : System.IDisposable
{
    void Schedule(System.Threading.CancellationToken cancellationToken, System.Action action);
}
