/*
 * A configuration node with a decoded fixed name and a single child name taken from
 * NotSupportedEntry. ParentNode returns a new instance on each call.
 */
using System.Drawing.Drawing2D;

internal sealed class PrimaryDescriptor : ContainerNode2
{
    internal override ConfigNode ParentNode()
    {
        return new PrimaryDescriptor();
    }

    internal static string DefaultName()
    {
        return StringDecoder2.GetString(1580917535);
    }

    internal override string GetName()
    {
        return DefaultName();
    }

    internal override string[] GetChildNames()
    {
        return new[] { NotSupportedEntry.GetDefaultDisplayName() };
    }
}
