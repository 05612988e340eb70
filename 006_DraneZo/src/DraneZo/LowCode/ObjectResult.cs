using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Class presents plugin result as an object.
    /// </summary>
    public sealed class ObjectResult: IOperationResult
    {
        private readonly object _data;
        private readonly bool _isFile;
        private readonly bool _isStream;
        private readonly bool _isString;
        private readonly bool _isObject;

        /// <summary>
        /// Always creates an object result; the file, stream and string flags are fixed to false.
        /// </summary>
        internal ObjectResult(object data)
        {
            _data = data;
            _isFile = false;
            _isStream = false;
            _isString = false;
            _isObject = true;
        }

        public bool IsFile => _isFile;
        public bool IsStream => _isStream;
        public bool IsString => _isString;
        public bool IsObject => _isObject;

        public object Data => _data;

        /// <summary>
        /// Returns the File path of result.
        /// Work only if the result type is File. 
        /// </summary>
        /// <returns>Path to File result</returns>
        public string ToFile()
        {
            // Returns null because IsFile is always false for this type.
            if (!IsFile)
                return null;
            string res = _data as string;
            return res;
        }

        /// <summary>
        /// Returns the Stream of result.
        /// Work only if the result type is Stream. 
        /// </summary>
        /// <returns>Stream od result</returns>
        public Stream ToStream()
        {
            // Unlike ToFile, this does not check the type flag: it returns the data whenever it is
            // a Stream and null otherwise.
            var res = _data as Stream;
            return res;
        }

        public override string ToString()
        {
            // IsString is always false here, so this always returns the default object text.
            if (!IsString)
                return base.ToString();

            return Text;
        }
        public string Text => _data as string;
    }
}
