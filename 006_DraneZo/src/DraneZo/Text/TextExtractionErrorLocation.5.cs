using System;
using System.Text;

namespace DraneZo.Text
{
    /// <summary>
    /// Details of the the location of an error while a text extraction process is running.
    /// </summary>
    public sealed class TextExtractionErrorLocation
    {
        readonly string path;
        readonly int pageNumber;
        readonly string objectType;
        readonly int operatorIndex;
        /// <summary>
        /// Unlike the other fields this one is not readonly, because SetOperatorString can change
        /// it after construction.
        /// </summary>
        string operatorString;
        readonly string fontUsedKey;
        readonly string formKey = string.Empty;
        /// <summary>
        /// Stays at the origin unless SetTextStartPoint is called.
        /// </summary>
        Point textStartPoint = new Point(0.0, 0.0);

        internal TextExtractionErrorLocation(string path, int pageNumber, string objectType,
           string formKey, int operatorIndex, string operatorString, string fontUsedKey)
        
        {
            this.path = path;
            this.pageNumber = pageNumber;
            this.objectType = objectType;
            this.operatorIndex = operatorIndex;
            this.operatorString = operatorString;
            this.fontUsedKey = fontUsedKey;
            // A null form key is stored as empty, so FormKey never returns null.
            if (formKey != null)
                this.formKey = formKey;
        }

        /// <summary>
        /// Path
        /// </summary>
        public string Path
        {
            get
            {
                return this.path;
            }
        }

        /// <summary>
        /// PageNumber.
        /// </summary>
        public int PageNumber
        {
            get
            {
                return this.pageNumber;
            }
        }

        /// <summary>
        /// Type of the object giving rise to the exception
        /// </summary>
        public string ObjectType
        {
            get 
            {
                return this.objectType;
            }
        }

        /// <summary>
        /// XForm key of the xform containing the error
        /// </summary>
        public string FormKey
        {
            get
            {
                return this.formKey;
            }
        }

        /// <summary>
        /// Operator index of the operator in which the error occurred
        /// </summary>
        public int OperatorIndex
        {
            get
            {
                return this.operatorIndex;
            }
        }

        /// <summary>
        /// Operator string of the operator in which the error occurred
        /// </summary>
        public string OperatorString
        {
            get
            {
                return this.operatorString;
            }
        }

        internal void SetOperatorString(string operatorString)
        {
            this.operatorString = operatorString;
        }
        
        /// <summary>
        /// DictionaryKey for the font in use when the error occurred
        /// </summary>
        public string FontUsedKey
        {
            get
            {
                return this.fontUsedKey;
            }
        }

        /// <summary>
        /// Location in user space of the beginning of the text segment that was rendering when the error occurred
        /// </summary>
        public Point TextStartPoint
        {
            get
            {
                return this.textStartPoint;
            }
        }

        internal void SetTextStartPoint(Point textStartPoint)
        {
            this.textStartPoint = textStartPoint;
        }

        /// <summary>
        /// Returns a string that lists the values of each property individually.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder(StringTable2.GetString2(2121470136));
            
            sb.Append(operatorString); sb.Append(StringTable2.GetString2(2121470115));
			sb.Append(fontUsedKey); sb.Append(StringTable2.GetString2(2121470104));
			sb.Append(StringTable2.GetString2(2121470082)); sb.Append(operatorIndex); sb.Append(StringTable2.GetString2(2121470194));
            // The form part depends on whether a form key is present.
            sb.AppendLine(string.IsNullOrEmpty(formKey) ? StringTable2.GetString2(2121470157) : StringTable2.GetString2(2121470166) + formKey);

            // The start point and page are written only for a nonzero page number. Page 0 is
            // treated as no page.
            if (pageNumber != 0)
            {
                sb.Append(StringTable2.GetString2(2121470779));
                sb.Append(textStartPoint.ToPoint().ToString());
                sb.Append(StringTable2.GetString2(2121470766));
				sb.Append(pageNumber); sb.Append(StringTable2.GetString2(2122252492));
            }
            // The path is always written last, followed by a closing single quote.
            sb.Append(StringTable2.GetString2(2121470725));
			sb.Append(path);
			sb.Append('\'');
                   
            return sb.ToString();
        }
    }
}
