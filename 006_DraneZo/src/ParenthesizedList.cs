/*
 * A node that always reports having children and keeps forward and backward graphics-state lists,
 * which ToString prints along with the node index.
 */
using System.Collections.Generic;

internal sealed class ParenthesizedList : NodeBase6
{
    public override bool HasChildren()
    {
        return true;
    }

    public override string ToString()
    {
        var builder = new System.Text.StringBuilder("SMask(");
        builder.Append(GetIndex()).Append('(');
        builder.Append("ForwardingFunction=");
        // Appending a List prints its type name, not its elements.
        builder.Append(forwardStates);
        builder.Append(", BackwardingFunction=");
        builder.Append(backwardStates);
        builder.Append(')');
        return builder.ToString();
    }

    internal List<IGraphicsState2> forwardStates;
    internal List<IGraphicsState2> backwardStates;
}
