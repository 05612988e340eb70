/// <summary>
/// Describes a command through its argument strings and a description text.
/// </summary>
internal interface ICommandInfo
{
	string[] GetArguments();

	string GetDescription();
}
