namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    using System.Text;

    /// <summary>
    /// Builds the command line for the mapping-file tool, and always asks for elevation.
    /// </summary>
    public class EDIMappingXmlExe : ICmdLineExe
    {

        private string _sourceFile = string.Empty;
        private string _targetFile = string.Empty;
        private string _exePath = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="EDIMappingXmlExe"/> class.
        /// </summary>
        /// <param name="sourceXml">Source Xml.</param>
        /// <param name="targetXml">Target Xml.</param>
        /// <param name="exePath">exe Path.</param>
        public EDIMappingXmlExe(string sourceXml, string targetXml, string exePath)
        {
            _sourceFile = sourceXml;
            _targetFile = targetXml;
            _exePath = exePath;
        }
        /// <summary>
        /// Gets the arguments.
        /// </summary>
        /// <returns>arguments.</returns>
        public string GetArgs()
        {
            // Each path is wrapped in double quotes so that a path with spaces stays one argument.
            // For example, C:\a b.xml and out.xml give "C:\a b.xml" "out.xml".
            StringBuilder strBuilder = new StringBuilder();
            strBuilder.Append("\"");
            strBuilder.Append(_sourceFile);
            strBuilder.Append("\"");
            strBuilder.Append(" " );
            strBuilder.Append("\"");
            strBuilder.Append(_targetFile);
            strBuilder.Append("\"");
            return strBuilder.ToString();
        }
        /// <summary>
        /// Gets the name of the exe.
        /// </summary>
        /// <returns>exe name.</returns>
        public string GetExecName()
        {
            return _exePath;
        }
        /// <summary>
        /// Determines whether [is admin required] [the specified is admin required].
        /// </summary>
        /// <returns>True if admin required.</returns>
        public bool IsAdminRequired()
        {
            return true;
        }
    }
}
