using System;

namespace Galtarix.PRINOLOR.ImportConnector.Scripting
{
    ///<summary>
    ///Exception thrown by message document import scripts
    ///</summary>
    public class ScriptException : System.Exception
    {
        /// <summary>
        /// Signals a script failure to the importer.
        /// </summary>
        public ScriptException(string message) : base(message) { }
    }

    ///<summary>
    ///Exception thrown by message document import scripts
    ///</summary>
    public class ScriptIgnoreMessageException : System.Exception
    {
        /// <summary>
        /// Thrown to skip a message. doNotifyArchive controls whether the archive is notified.
        /// </summary>
        public ScriptIgnoreMessageException(string message, bool doNotifyArchive) : base(message)
        {
            DoNotifyArchive = doNotifyArchive;
        }
        public ScriptIgnoreMessageException(string message): base(message)
        {
            // When no flag is given, the archive is notified by default.
            DoNotifyArchive = true;
        }

        public bool DoNotifyArchive { get; set; }

    }

}
