/*
 * Abstract base for command-scoped bindable nodes that owns one list of ValueRenderer commands,
 * which callers fill directly through Commands.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Command)]
internal abstract class CommandHostBase : BindableNode
{
    private readonly ItemList5<ValueRenderer> _commands = new ItemList5<ValueRenderer>();

    protected CommandHostBase(Exporter exporter) : base(exporter)
    {
    }

    public ItemList5<ValueRenderer> Commands()
    {
        return _commands;
    }
}
