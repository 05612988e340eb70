/*
 * Carries two flags, Preserve and VMLHtml, both false by default, with no behavior of its own.
 */
namespace Aspose.Cells.Xml
{
    internal class XmlNodeListenerOptions
    {
        internal bool Preserve;
        internal bool VMLHtml;

        public XmlNodeListenerOptions()
        {
        }
    }
}
