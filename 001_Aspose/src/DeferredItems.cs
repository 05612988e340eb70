/*
 * Holds a command kind with an optional list of arguments and writes them to a
 * BinaryPropertyWriter, all arguments first and then the kind's marker.
 */
using System.Collections.Generic;

internal class DeferredItems
{
    private readonly CommandKind kind;
    private readonly List<CommandArgument> arguments;

    internal DeferredItems(CommandKind kind)
    {
        this.kind = kind;
        // With no list, ApplyTo writes only the marker, and AddItem or AddEntry throw
        // NullReferenceException.
        this.arguments = null;
    }

    internal DeferredItems(CommandKind kind, List<CommandArgument> arguments)
    {
        this.kind = kind;
        // The caller's list is stored by reference, so later changes to it show up in ApplyTo.
        this.arguments = arguments;
    }

    internal List<CommandArgument> GetItems()
    {
        return arguments;
    }

    internal void AddItem(CommandArgument item)
    {
        this.arguments.Add(item);
    }

    internal void AddEntry(ArgumentKind argumentKind, object item)
    {
        this.arguments.Add(new CommandArgument(argumentKind, item));
    }

    internal void ApplyTo(BinaryPropertyWriter writer)
    {
        if (this.arguments != null)
        {
            foreach (CommandArgument item in this.arguments)
            {
                item.WriteTo(writer);
            }
        }
        // The marker always comes after the arguments, even when there are none.
        writer.WriteMarker(this.kind);
    }
}
