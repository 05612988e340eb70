/// <summary>
/// Apply hands its parser and cursor unchanged to the static CommandBase4.etrc.
/// </summary>
internal sealed class OperatorVisitor : CommandBase4
{
    public override void Apply(TemplateParser parser, CharCursor3 cursor)
    {
        CommandBase4.etrc.Apply(parser, cursor);
    }
}
