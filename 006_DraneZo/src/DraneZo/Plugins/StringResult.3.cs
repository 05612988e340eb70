namespace DraneZo.Plugins
{
    using System.IO;

    /// <summary>
    /// String as data result of operation.
    /// </summary>
    public sealed class StringResult : IOperationResult
    {
        /// <summary>
        /// The flags are fixed in the constructor so that only IsString is true for every instance.
        /// </summary>
        private object _data;
        private readonly bool _isFile;
        private readonly bool _isStream;
        private readonly bool _isString;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data">Data as string.</param>
        internal StringResult(string data)
        {
            _data = data;
            _isFile = false;
            _isStream = false;
            _isString = true;
        }

        /// <summary>
        /// True if Data is file path.
        /// </summary>
        public bool IsFile { get { return _isFile; } }

        /// <summary>
        /// True if Data is stream.
        /// </summary>
        public bool IsStream { get { return _isStream; } }

        /// <summary>
        /// True if Data is string.
        /// </summary>
        public bool IsString { get { return _isString; } }

        /// <summary>
        /// Data as object if operation result.
        /// </summary>
        public object Data { get { return _data; } }

        /// <summary>
        /// Geta data as file path.
        /// </summary>
        /// <returns>File path or null if IsFile == false.</returns>
        public string ToFile()
        {
            // IsFile is false for every instance, so this always returns null.
            return IsFile ? Data as string : null;
        }

        /// <summary>
        /// Gets data as stream.
        /// </summary>
        /// <returns>Stream or null if IsStream == false.</returns>
        public Stream ToStream()
        {
            // Data always holds a string here, so the cast always yields null.
            return Data as Stream;
        }

        /// <summary>
        /// Gets data as string.
        /// </summary>
        /// <returns>Text if IsString == true, otherwise the default string representation.</returns>
        public override string ToString()
        {
            // IsString is always true, so this returns Text, which is null when the instance was
            // built with null.
            return IsString ? Text : base.ToString();
        }

        /// <summary>
        /// Gets string data as string type.
        /// </summary>
        public string Text { get { return _data as string; } }

    }
}
