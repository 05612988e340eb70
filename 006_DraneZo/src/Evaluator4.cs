/// <summary>
/// Abstract evaluator that yields an untyped object from a request context and a service container.
/// </summary>
internal abstract class Evaluator4
{
	public abstract object Evaluate(RequestContext3 context, ServiceContainer services);
}
