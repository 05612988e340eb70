/*
 * A configuration node with a decoded fixed name and two child names, from ProviderFactory and
 * PlainTextOptions. ParentNode returns a new instance on each call.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Text;

internal sealed class SecondaryDescriptor : ContainerNode2
{
    internal override ConfigNode ParentNode()
    {
        return new SecondaryDescriptor();
    }

    internal static string DefaultName()
    {
        return StringDecoder2.GetString(1580922103);
    }

    internal override string GetName()
    {
        return DefaultName();
    }

    internal override string[] GetChildNames()
    {
        return new[] { ProviderFactory.DefaultName(), PlainTextOptions.GetTypeName() };
    }
}
