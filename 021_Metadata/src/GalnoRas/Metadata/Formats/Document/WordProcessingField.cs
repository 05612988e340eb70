/*
 * Keeps a document field's code and result text as two named values in the CustomPackage base
 * store, each read by a public getter and written by an internal setter.
 */
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Represents MS Word document field.
    /// </summary>
    public class WordProcessingField : CustomPackage
    {
        /// <summary>
        /// Code.
        /// </summary>
        public string Code
        {
            get { return GetValue(StringTable.GetTagName(-510290244)).ToClass<string>(); }
        }

        /// <summary>
        /// This uses the same tag number as the Code getter, so both reach one stored entry.
        /// </summary>
        internal void SetCode(string code)
        {
            SetValue(StringTable.GetTagName(-510290244), (object)code);
        }

        /// <summary>
        /// Result.
        /// </summary>
        public string Result
        {
            get { return GetValue(StringTable.GetTagName(-510290292)).ToClass<string>(); }
        }

        internal void SetResult(string result)
        {
            SetValue(StringTable.GetTagName(-510290292), (object)result);
        }
    }
}
