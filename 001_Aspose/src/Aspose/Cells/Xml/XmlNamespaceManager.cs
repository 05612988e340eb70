/*
 * Declares only a parameterless constructor and holds no namespace state.
 */
namespace Aspose.Cells.Xml
{
    internal class XmlNamespaceManager
    {
        public XmlNamespaceManager()
        {
        }
    }
}
