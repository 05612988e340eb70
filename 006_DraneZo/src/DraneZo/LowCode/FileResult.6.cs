using System.IO;
using System.Security;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Result that represents path
    /// </summary>
    public sealed class FileResult : IOperationResult
    {
        private string m_pathToResult;

        internal FileResult(string pathToResult)
        {
            m_pathToResult = pathToResult;
        }

        /// <summary>
        /// Is result file?
        /// </summary>
        public bool IsFile => true;

        /// <summary>
        /// Is result stream
        /// </summary>
        public bool IsStream => false;

        /// <summary>
        /// Is result string
        /// </summary>
        public bool IsString => false;

        /// <summary>
        /// Data in string format
        /// </summary>
        public object Data => m_pathToResult;

       /// <summary>
       /// Returns a link to the file
       /// </summary>
        public string ToFile()
        {
            // IsFile is a constant true, so this check never returns null. It always returns the
            // stored path.
            if (!IsFile)
                return null;
            return Data as string;
        }

        /// <summary>
        /// Returns a link to the stream
        /// </summary>
        public Stream ToStream()
        {
            // Data always holds the path string, so this cast always yields null.
            return Data as Stream;
        }
    }
}
