/// <summary>
/// Reports whether the work is finished, and finishes it.
/// </summary>
internal interface ICompletable
{
	bool IsFinished();
	void Finish();
}
