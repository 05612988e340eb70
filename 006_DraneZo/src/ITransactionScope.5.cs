/// <summary>
/// Scope marked by a Begin call and a matching End call.
/// </summary>
internal interface ITransactionScope
{
	void Begin();

	void End();
}
