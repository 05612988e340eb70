/*
 * Binds a name to a command at construction and marks it bound; Attach and Detach do nothing.
 */
using DraneZo;

internal sealed class NamedBinding : BindingBase
{
    public NamedBinding(string name, CommandBase command)
    {
        this.name = name;
        this.command = command;
        isBound = true;
    }

    public override void Attach(CommandBase command)
    {
    }

    public override void Detach()
    {
    }
}
