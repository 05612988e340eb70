/*
 * Describes one run of AltovaXML.exe for the command-line host: an XSLT 2.0 transform of a source
 * XML file into a target file, with all three paths fixed at construction.
 */
using System.Linq;
using System.Text;
using System.IO;
using System.Reflection;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    public class AltovaXmlExe : ICmdLineExe
    {
        private string sourceFile = string.Empty;
        private string targetFile = string.Empty;
        private string xsltFile = string.Empty;
        public AltovaXmlExe(string xslt, string sourceXml, string targetXml)
        {
            sourceFile = sourceXml;
            targetFile = targetXml;
            xsltFile = xslt;
        }

        #region ICmdLineExe Members

        /// <summary>
        /// For xslt a.xsl, source in.xml and target out.xml this yields -xslt2 "a.xsl" -in "in.xml"
        /// -out "out.xml"; the quotes keep paths with spaces as one argument each.
        /// </summary>
        public string GetArgs()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("-xslt2 ");
            sb.Append("\"");
            sb.Append(xsltFile);
            sb.Append("\" ");
            sb.Append("-in ");
            sb.Append("\"");
            sb.Append(sourceFile);
            sb.Append("\" -out \"");
            sb.Append(targetFile);
            sb.Append("\"");
            return sb.ToString();
        }

        public string GetExecName()
        {
            return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "AltovaXML.exe");
        }

        /// <summary>
        /// Always true, so the host adds the runas verb whenever the current user is not an
        /// administrator.
        /// </summary>
        public bool IsAdminRequired()
        {
            return true;
        }
        #endregion
    }
}
