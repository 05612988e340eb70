/*
 * Operation result that carries text; its flags are fixed at construction to say it holds a string
 * and nothing else.
 */
using System.IO;

namespace DraneZo.LowCode
{
    public sealed class StringResult : IOperationResult
    {
        private object data;

        private readonly bool isFile;

        private readonly bool isStream;

        private readonly bool isString;

        internal StringResult(string data)
        {
            this.data = data;
            isFile = false;
            isStream = false;
            isString = true;
        }

        public bool IsFile => isFile;

        public bool IsStream => isStream;

        public bool IsString => isString;

        public object Data => data;

        public string Text => data as string;

        public string ToFile()
        {
            if (IsFile)
            {
                return Data as string;
            }
            return null;
        }

        /// <summary>
        /// Data holds a string, so the as-cast yields null here. ToFile likewise returns null,
        /// because IsFile is false.
        /// </summary>
        public Stream ToStream()
        {
            return Data as Stream;
        }

        /// <summary>
        /// Returns the text itself, so printing the result shows its content.
        /// </summary>
        public override string ToString()
        {
            if (IsString)
            {
                return Text;
            }
            return base.ToString();
        }
    }
}
