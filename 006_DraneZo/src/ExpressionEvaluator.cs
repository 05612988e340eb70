/// <summary>
/// Calls ddxn on the request's source, then has the handler create an empty copy. A disposable
/// result is registered with services only when the source's ddxl flags report IsSecondFlag.
/// </summary>
internal sealed class ExpressionEvaluator : Evaluator4
{
	public static readonly Evaluator4 Instance = new ExpressionEvaluator();

	public override object Evaluate(RequestContext3 request, ServiceContainer services)
	{
		request.GetSource().ddxn();
		object obj = request.GetHandler().CreateEmptyCopy(services.GetServiceProvider());
		System.IDisposable disposable = obj as System.IDisposable;
		if (disposable != null)
		{
			FlagSet3 flags = request.GetSource().ddxl();
			if (flags.IsSecondFlag())
			{
				services.AddDisposable(disposable);
			}
		}
		return obj;
	}
}
