/// <summary>
/// Disposable IQueryRunner whose Read maps a dsm to an lhf.
/// </summary>
internal interface StreamReader : IQueryRunner, System.IDisposable
{
	lhf Read(dsm p0);
}
