/*
 * Wraps an arbitrary object as an operation result. The constructor fixes IsObject to true and the
 * file, stream and string flags to false, so consumers reach the value through Data.
 */
using System.IO;

namespace DraneZo.LowCode
{
    public sealed class ObjectResult : IOperationResult
    {
        private readonly object data;
        
        private readonly bool isFile;
        private readonly bool isStream;
        private readonly bool isString;
        private readonly bool isObject;
        
        internal ObjectResult(object data)
        {
            this.data = data;
            isFile = false;
            isStream = false;
            isString = false;
            isObject = true;
        }

        public bool IsFile => isFile;

        public bool IsStream => isStream;

        public bool IsString => isString;

        public bool IsObject => isObject;
        
        public object Data => data;

        public string ToFile()
        {
            // IsFile is false for every ObjectResult, so this returns null.
            if (!IsFile)
                return null;
            
            return Data as string;
        }

        public Stream ToStream()
        {
            // Ignores the flags and returns Data when it is a Stream, and null otherwise.
            return Data as Stream;
        }

        public override string ToString()
        {
            // IsString is always false here, so the base object text is returned.
            if (!IsString)
                return base.ToString();
            
            return Text;
        }

        /// <summary>
        /// Reads data directly without checking IsString, giving null when data is not a string.
        /// </summary>
        public string Text => data as string;
    }
}
