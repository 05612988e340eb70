internal abstract partial class CommandBase : IStatusCarrier
{
    public sealed partial class Command : CodeEnumBase
    {
        private static readonly string[] Names;
        public static readonly CommandBase.Command Instance;

        static Command()
        {
            CommandBase.Command.Names = new string[] { ResourceLookup.GetString(487776976) };
            // Instance is the Register() result cast back to Command, built from a looked-up name
            // and an empty option array, so this command has no options.
            CommandBase.Command.Instance = (CommandBase.Command)new CommandBase.Command(
                ResourceLookup.GetString(487776998), new CommandOption[0]).Register();
        }
    }
}
