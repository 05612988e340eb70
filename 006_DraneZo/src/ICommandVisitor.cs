/// <summary>
/// Visitor over seven command types: path, text, image, shape, clip, form and mark. Every type has
/// one Visit that takes a CommandSource and a name, and one that takes a CommandTarget and a name.
/// Path, shape, clip and mark also have a third Visit that takes a CommandTarget and
/// CommandOptions, which gives eighteen overloads in all. Each overload returns a CommandResult. C#
/// chooses among them at compile time from the static types of the source or target and the
/// command.
/// </summary>
internal interface ICommandVisitor
{
    CommandResult Visit(CommandSource source, PathCommand command, string name);
    CommandResult Visit(CommandTarget target, PathCommand command, string name);
    CommandResult Visit(CommandTarget target, PathCommand command, CommandOptions options);
    CommandResult Visit(CommandSource source, TextCommand command, string name);
    CommandResult Visit(CommandTarget target, TextCommand command, string name);
    CommandResult Visit(CommandSource source, ImageCommand command, string name);
    CommandResult Visit(CommandTarget target, ImageCommand command, string name);
    CommandResult Visit(CommandSource source, ShapeCommand command, string name);
    CommandResult Visit(CommandTarget target, ShapeCommand command, string name);
    CommandResult Visit(CommandTarget target, ShapeCommand command, CommandOptions options);
    CommandResult Visit(CommandSource source, ClipCommand command, string name);
    CommandResult Visit(CommandTarget target, ClipCommand command, string name);
    CommandResult Visit(CommandTarget target, ClipCommand command, CommandOptions options);
    CommandResult Visit(CommandSource source, FormCommand command, string name);
    CommandResult Visit(CommandTarget target, FormCommand command, string name);
    CommandResult Visit(CommandSource source, MarkCommand command, string name);
    CommandResult Visit(CommandTarget target, MarkCommand command, string name);
    CommandResult Visit(CommandTarget target, MarkCommand command, CommandOptions options);
}
