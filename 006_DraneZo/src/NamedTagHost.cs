/*
 * Declares two shared NamedTag instances, Primary and Secondary, each built once from a decoded
 * name.
 */
using System.Text;

sealed partial class NamedTagHost : GroupNode3, IRenderable3, IRenderable, INamed3
{
    public sealed partial class NamedTag : EnumBase
    {
        public static readonly NamedTag Primary = new NamedTag(StringDecoder2.GetString(1581226917));
        public static readonly NamedTag Secondary = new NamedTag(StringDecoder2.GetString(1581246816));
    }
}
