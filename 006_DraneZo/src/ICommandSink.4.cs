/// <summary>
/// Receives a command in three callbacks, OnBegin, OnExecute and OnEnd, each given a context and
/// args.
/// </summary>
internal interface ICommandSink
{
    void   OnBegin(CommandContext context, CommandArgs args);
    void   OnExecute(CommandContext context, CommandArgs args);
    void   OnEnd(CommandContext context, CommandArgs args);
}
