/// <summary>
/// Returns a dbq workspace and whether it is open.
/// </summary>
internal interface IWorkspaceHolder
{
	dbq GetWorkspace();

	bool IsOpen();
}
