namespace DraneZo.LowCode
{
    using System.IO;

    /// <summary>
    /// Represent an operation result on a file in a File System
    /// </summary>
    public sealed class FileResult : IOperationResult
    {
        /// <summary>
        ///  Gets an object that keeps the data of the operation result
        /// </summary>
        private string path;

        /// <summary>
        /// Initializes a new instance of the <see cref="FileResult"/> class that is operation result on a file in a File System
        /// </summary>
        /// <param name="path">Path of file where the operation result is located</param> 
        internal FileResult(string path)
        {
            // Internal, so only code in this assembly creates file results, as DocConverter does
            // for each file output.
            this.path = path;
        }

        /// <summary>
        /// Gets if type of result is a file
        /// </summary>        
        public bool IsFile { get { return true; } }

        /// <summary>
        /// Gets if type of result is a stream
        /// </summary>
        public bool IsStream { get { return false; } }

        /// <summary>
        /// Gets if type of result is a string
        /// </summary>
        public bool IsString { get { return false; } }

        /// <summary>
        /// Gets an object that keeps the data of the operation result
        /// </summary>
        public object Data { get { return this.path; } }

        /// <summary>
        /// Using a Data like a file
        /// If type of result not a file then return Null
        /// </summary>
        public string ToFile()
        {
            // IsFile is always true, so this returns the stored path, which is null if null was
            // passed in.
            if (!IsFile)
            {
                return null;
            }
            return Data as string;
        }

        /// <summary>
        /// Using a Data like a stream
        /// If type of result not a stream then return Null
        /// </summary>
        public Stream ToStream()
        {
            // Data is always a string here, so this cast always yields null.
            return Data as Stream;
        }
    }
}
