/*
 * A command that finishes as soon as it renders, by calling Complete on itself, and changes
 * nothing when applied or reverted.
 */
using DraneZo;
using DraneZo.Operators;

internal sealed class EmptyCommand : CommandBase
{
    public override string GetLabel()
    {
        return StringDecoder.Decode(-1297829559);
    }

    public override void Render()
    {
        Complete(this);
    }

    public override void Apply(CommandContext context)
    {
    }

    public override void Revert(CommandContext context)
    {
    }
}
