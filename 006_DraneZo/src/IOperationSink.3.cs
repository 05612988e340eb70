/// <summary>
/// Observer-shaped sink: OnNext for each item, OnError with an exception, and OnCompleted at the
/// end.
/// </summary>
internal interface IOperationSink<T0>
{
	void OnNext(T0 p0);

	void OnError(System.Exception p0);
	void OnCompleted();
}
