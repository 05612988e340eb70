/*
 * Holds one public string constant naming an XML contract namespace.
 */
namespace Galtarix.PRINOLOR.ImportConnector
{
    public static class KCICED
    {
        public const string NamespaceContract = "http://www.galtarix.com/2011/GARDANIX-ElectronicDocuments";
    }
}
