/*
 * Native domain list: Entries counts the items Domains points to.
 */
namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    internal struct LSA_REFERENCED_DOMAIN_LIST
    {
        public uint Entries;
        public System.IntPtr Domains;
    }
}
