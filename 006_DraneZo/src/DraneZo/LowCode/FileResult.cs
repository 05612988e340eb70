using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// The result of execution contained in the file.
    /// </summary>
    /// <seealso cref="DraneZo.LowCode.IOperationResult" />
    public sealed class FileResult : IOperationResult
    {
        private string data;

        internal FileResult(string data)
        {
            // The file path is the payload, so Data returns a string and IsFile is always true.
            this.data = data;
        }

        public bool IsFile => true;

        public bool IsStream => false;

        public bool IsString => false;

        public object Data => data;

        /// <summary>
        /// Gets result data of file.
        /// </summary>
        public string ToFile()
        {
            if(!IsFile)
            {
                return null;
            }

            return Data as string;
        }

        /// <summary>
        /// Gets result data of stream.
        /// </summary>
        public Stream ToStream()
        {
            return Data as Stream;
        }
    }
}
