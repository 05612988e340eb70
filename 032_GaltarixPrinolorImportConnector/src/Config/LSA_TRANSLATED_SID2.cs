/*
 * One native name-to-SID translation result: account kind, SID pointer, domain index, flags.
 */
namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    internal struct LSA_TRANSLATED_SID2
    {
        public SID_NAME_USE Use;
        public System.IntPtr Sid;
        public int DomainIndex;
        public uint Flags;
    }
}
