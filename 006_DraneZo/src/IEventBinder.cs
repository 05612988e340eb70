/// <summary>
/// Subscribes or unsubscribes against an evaluation context; each call returns a pus value.
/// </summary>
internal interface IEventBinder
{
	pus Subscribe(EvaluationContext2 context);

	pus Unsubscribe(EvaluationContext2 context);
}
