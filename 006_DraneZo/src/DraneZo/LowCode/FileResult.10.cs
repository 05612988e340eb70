namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents the file as an operation result.
    /// </summary>
    public sealed class FileResult: IOperationResult
    {
        private string _data;

        /// <summary>
        /// Internal, so only this library creates file results. _data holds the saved file path.
        /// </summary>
        internal FileResult(string data)
        {
            _data = data;
        }

        /// <summary>
        /// Always <value>TRUE</value>. 
        /// </summary>
        public bool IsFile => true;
        
        /// <summary>
        /// Always <value>FALSE</value>.
        /// </summary>
        public bool IsStream => false;
        
        /// <summary>
        /// Always <value>FALSE</value>.
        /// </summary>
        public bool IsString => false;

        /// <inheritdoc/>
        public object Data => _data;

        /// <inheritdoc />
        public string ToFile()
        {
            // IsFile is always true, so this always returns the path string.
            if (!IsFile) return default;
            return Data as string;
        }

        /// <inheritdoc />
        public System.IO.Stream ToStream()
        {
            // Data is always a string here, so the as cast makes this return null.
            return this.Data as System.IO.Stream;
        }
    }
}
