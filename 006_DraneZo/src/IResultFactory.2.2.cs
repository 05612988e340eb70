/// <summary>
/// Generic factory producing a jfh of TResult from a TInput.
/// </summary>
internal interface IResultFactory<TInput, TResult> : slz, ecs, jwi
{
	jfh<TResult> Create(TInput input);
}
