/// <summary>
/// Get and set pairs for completed, canceled and faulted flags over a reference-type result.
/// </summary>
internal interface IAsyncResult<T0> : lrl<T0> where T0 : class {
	// Метаданные: Методы
	bool IsCompleted();
	void SetCompleted(bool p0);
	bool IsCanceled();
	void SetCanceled(bool p0);
	bool IsFaulted();
	void SetFaulted(bool p0);
}
