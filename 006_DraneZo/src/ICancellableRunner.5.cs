/// <summary>
/// Disposable runner that executes an action under the cancellation token supplied with each Run
/// call.
/// </summary>
[InterfaceVersion(VersionKind.Version2)]
internal interface ICancellableRunner : System.IDisposable {
	void Run(System.Threading.CancellationToken cancellationToken, System.Action action);
}
