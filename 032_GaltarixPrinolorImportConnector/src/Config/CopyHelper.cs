/*
 * Groups three public string fields, Source, Target and XsltLinkImage, each starting empty.
 */
namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    internal class CopyHelper
    {
        public string Source = string.Empty;
        public string Target = string.Empty;
        public string XsltLinkImage = string.Empty;
    }
}
