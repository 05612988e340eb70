/// <summary>
/// Context contract with an evaluation scope that can be set and an owning element.
/// </summary>
internal interface IEvaluationContext : IContextBase
{
	EvaluationScope GetScope();

	void SetScope(EvaluationScope scope);

	DomElement GetOwner();
}
