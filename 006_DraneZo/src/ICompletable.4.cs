/// <summary>
/// Single method that marks an operation or object as complete.
/// </summary>
internal interface ICompletable
{
	void Complete();
}
