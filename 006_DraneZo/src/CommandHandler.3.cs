/// <summary>
/// Abstract base over kgp whose subclasses handle an olw command per call.
/// </summary>
internal abstract class CommandHandler : kgp
{
	internal abstract void HandleCommand(olw command);
}
