/// <summary>
/// Two-step contract of Execute and Finish, neither taking arguments nor returning results.
/// </summary>
internal interface IOperationHandler
{
	void Execute();

	void Finish();
}
