/// <summary>
/// Config reader and ready notifier that resolves a value by type argument and reports readiness.
/// </summary>
internal interface IDeferredProvider : IConfigReader, IReadyNotifier2
{
	object Resolve<T>();

	bool IsReady();
}
