/// <summary>
/// Single Execute method run against an IStyleHandler node.
/// </summary>
internal interface IExecutable
{
	void Execute(IStyleHandler node);
}
