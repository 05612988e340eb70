/*
 * Mirrors the native object-attributes block passed when opening a policy; fields stay in declared
 * order, which interop marshalling relies on.
 */
namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    internal struct LSA_OBJECT_ATTRIBUTES
    {
        public uint Length;
        public System.IntPtr RootDirectory;
        public System.IntPtr ObjectName;
        public uint Attributes;
        public System.IntPtr SecurityDescriptor;
        public System.IntPtr SecurityQualityOfService;
    }
}
