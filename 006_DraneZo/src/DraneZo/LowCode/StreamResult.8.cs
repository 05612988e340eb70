using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Result of operation perfomed with stream data sources. 
    /// </summary>
    public sealed class StreamResult : IOperationResult
    {
        private readonly Stream _data;

        /// <summary>
        /// The stream is held by reference, and Data returns that same instance.
        /// </summary>
        internal StreamResult(Stream data)
        {
            _data = data;
        }
        

        /// <summary>
        /// Result data. 
        /// </summary>
        public object Data => _data;

        
        /// <summary>
        /// Return operation result as path to resulting document file. 
        /// </summary>
        /// <returns>Path to resulting document file as `IsFile` is true, otherwise - null. </returns>
        public string? ToFile()
        {
            // IsFile is always false here, so this always returns null.
            if (IsFile)
                return Data as string;

            return null;
        }
        

        /// <summary>
        /// Return operation result as stream. 
        /// </summary>
        /// <returns>Operation result as stream. </returns>
        public Stream? ToStream()
        {
            // Data always holds the wrapped stream, so this returns that stream.
            return Data as Stream;
        }
        
        
        /// <summary>
        ///  Determine whether result is file path
        /// </summary>
        public bool IsFile => false;

        
        /// <summary>
        /// Determine whether result is stream
        /// </summary>
        public bool IsStream => true;

        
        /// <summary>
        /// Determine whether result is string
        /// </summary>
        public bool IsString => false;
    }
}
