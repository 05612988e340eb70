/// <summary>
/// Gives access to the global flags and the current script scope.
/// </summary>
internal interface IScriptContext
{
	NodeFlags GetGlobal();

	ScriptScope GetScope();
}
