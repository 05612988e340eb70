/*
 * Describes a provider node: each CreateInstance call returns a new descriptor, the type name
 * comes from the string table through GetDisplayName, and two dependency names come from the
 * serializer and type registries.
 */
namespace DraneZo
{
    internal sealed class ProviderDescriptor : ExtendedNodeBase
    {
        internal override IProviderInstance CreateInstance()
        {
            return new ProviderDescriptor();
        }

        internal static string GetDisplayName()
        {
            return StringTable.bjbg(391830314);
        }

        internal override string GetTypeName()
        {
            return ProviderDescriptor.GetDisplayName();
        }

        internal override string[] GetDependencies()
        {
            return new string[]
            {
                SerializerRegistry.gmfr(),
                TypeRegistry.ejrd()
            };
        }
    }
}
