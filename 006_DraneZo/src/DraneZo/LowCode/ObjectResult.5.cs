/*
 * Result that wraps any object. The constructor fixes IsObject true and the file, stream and
 * string flags false, and all of them are readonly. So ToFile returns null and ToString gives the
 * default object text, while ToStream and Text cast Data directly without looking at the flags.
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

        public bool IsFile
        {
            get
            {
                return isFile;
            }
        }

        public bool IsStream
        {
            get
            {
                return isStream;
            }
        }

        public bool IsString
        {
            get
            {
                return isString;
            }
        }

        public bool IsObject
        {
            get
            {
                return isObject;
            }
        }

        public object Data
        {
            get
            {
                return data;
            }
        }

        /// <summary>
        /// IsFile is always false for this type, so this always returns null.
        /// </summary>
        public string ToFile()
        {
            if (!IsFile)
            {
                return null;
            }

            return Data as string;
        }

        /// <summary>
        /// Ignores the flags: returns Data when it is a Stream, otherwise null.
        /// </summary>
        public Stream ToStream()
        {
            return Data as Stream;
        }

        public override string ToString()
        {
            if (!IsString)
            {
                return base.ToString();
            }

            return this.Text;
        }

        /// <summary>
        /// Also ignores the flags; returns Data only when it is a string, otherwise null.
        /// </summary>
        public string Text
        {
            get
            {
                return data as string;
            }
        }
    }
}
