/*
 * Holds a string produced by an operation; the constructor fixes the flags so that only IsString
 * is true, and Data, Text and ToString all expose that string.
 */
namespace DraneZo.Plugins
{
    using System.IO;

    public sealed class StringResult : IOperationResult
    {
        private readonly bool isFileResult;
        private readonly bool isStreamResult;
        private readonly bool isStringResult;

        private object resultObject;

        internal StringResult(string resultString)
        {
            resultObject = resultString;
            isFileResult = false;
            isStreamResult = false;
            isStringResult = true;
        }

        public bool IsFile { get { return isFileResult; } }

        public bool IsStream { get { return isStreamResult; } }

        public bool IsString { get { return isStringResult; } }

        public object Data { get { return resultObject;  } }

        /// <summary>
        /// IsFile is false for every instance, so this returns null.
        /// </summary>
        public string ToFile()
        {
            return (IsFile) ? Data as string : null;
        }

        /// <summary>
        /// Data holds a string, so the cast yields null.
        /// </summary>
        public Stream ToStream()
        {
            return (Data as Stream);
        }

        public override string ToString()
        {
            // Always taken, since the constructor sets isStringResult to true.
            if (IsString)
            {
                return Text;
            }

            return base.ToString();
        }

        public string Text
        {
            get { return resultObject as string; }
        }

    }
}
