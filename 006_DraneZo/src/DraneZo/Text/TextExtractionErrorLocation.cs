using System;
using System.Text;
using System.Drawing;

namespace DraneZo.Text
{
    /// <summary>
    /// Class description of error location during text extraction
    /// </summary>
    public sealed class TextExtractionErrorLocation
    {
        string path;
        int pageNumber;
        string objectType;
        /// <summary>
        /// Starts empty, and the constructor skips a null key, so FormKey is never null.
        /// </summary>
        string formKey = string.Empty;
        int operatorIndex;
        string operatorString;
        string fontUsedKey;
        /// <summary>
        /// Stays at the origin until SetTextStart is called.
        /// </summary>
        Point textStartPoint = new Point(0d, 0d);
        internal TextExtractionErrorLocation(string path, int pageNumber, string objectType, string formKey,
            int operatorIndex, string operatorString, string fontUsedKey)
        {
            this.path = path; this.pageNumber = pageNumber; this.objectType = objectType;
            this.operatorIndex = operatorIndex; this.operatorString = operatorString; this.fontUsedKey = fontUsedKey;
            if (formKey != null) { this.formKey = formKey; }
        }
        /// <summary>
        /// Path of page/ form where the error occurred
        /// </summary>
        public string Path
        {
            get
            {
                return path;
            }
        }

        /// <summary>
        /// Page number where the error occurred
        /// </summary>
        public int PageNumber
        {
            get
            {
                return pageNumber;
            }
        }

        /// <summary>
        /// Type of the object where the error occurred
        /// </summary>
        public string ObjectType
        {
            get
            {
                return objectType;
            }
        }

        /// <summary>
        /// Key of form object or empty string
        /// </summary>
        public string FormKey
        {
            get
            {
                return formKey;
            }
        }

        /// <summary>
        /// Index of operator where the error occurred
        /// </summary>
        public int OperatorIndex
        {
            get
            {
                return operatorIndex;
            }
        }

        /// <summary>
        /// String representation of the operator where the error occurred
        /// </summary>
        public string OperatorString
        {
            get
            {
                return operatorString;
            }
        }
        internal void SetOperatorText(string value) => operatorString = value;

        /// <summary>
        /// Key of the font used before the operator which couldn't complete the operation
        /// </summary>
        public string FontUsedKey
        {
            get
            {
                return fontUsedKey;
            }
        }

        /// <summary>
        /// Point where text started when error occurred
        /// </summary>
        public Point TextStartPoint
        {
            get
            {
                return textStartPoint;
            }
        }
        internal void SetTextStart(Point value) => textStartPoint = value;

        /// <summary>
        /// String representation of TextExtractionErrorLocation object
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            StringBuilder errorLocation = new StringBuilder(ResourceStrings.GetString(1580905768));
            errorLocation.Append(operatorString);
            errorLocation.Append(ResourceStrings.GetString(1580905789));
            errorLocation.Append(fontUsedKey);
            errorLocation.Append(ResourceStrings.GetString(1580905928));
            errorLocation.Append(ResourceStrings.GetString(1580905922));
            errorLocation.Append(operatorIndex);
            errorLocation.Append(ResourceStrings.GetString(1580905938));
            // An empty key selects one fixed text; otherwise a prefix is followed by the key.
            errorLocation.AppendLine(string.IsNullOrEmpty(formKey) ? ResourceStrings.GetString(1580905879) : ResourceStrings.GetString(1580905870) + formKey);
            // A page number of 0 omits the start point and page number entirely.
            if (pageNumber != 0)
            {
                errorLocation.Append(ResourceStrings.GetString(1580905893));
                errorLocation.Append(textStartPoint.ToPoint().ToString());
                errorLocation.Append(ResourceStrings.GetString(1580905910));
                errorLocation.Append(pageNumber);
                errorLocation.Append(ResourceStrings.GetString(1580694430));
            }
            errorLocation.Append(ResourceStrings.GetString(1580905567));
            errorLocation.Append(path);
            // Closes the path with a single quote.
            errorLocation.Append('\'');
            return errorLocation.ToString();
        }
    }
}
