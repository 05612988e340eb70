using System;
using System.Text;

namespace DraneZo.Text
{
    /// <summary>
    /// This class is part of TextAbsorber object model. See <see cref="TextAbsorber.Errors"/>.
    /// Descibes an location where <see cref="TextExtractionError"/> occured.
    /// </summary>
    public sealed class TextExtractionErrorLocation
    {
        #region private fields

        private string m_LocationPath;
        private int m_LocationPageNumber;
        private string m_LocationObjectKind;
        private int m_OperatorIndex;
        private string m_OperatorString;
        /// <summary>
        /// Empty means the error is not inside a form; ToString prints "PageKey" in that case.
        /// </summary>
        private string m_FormKey = string.Empty;
        /// <summary>
        /// Stays (0, 0) until SetTextStartPoint is called.
        /// </summary>
        private Point m_TextStartPoint = new Point(0.0, 0.0);
        private string m_FontUsedKey;

        #endregion

        /// <summary>
        /// Only a null form key is turned into an empty string; all other arguments are stored
        /// exactly as given, null included.
        /// </summary>
        internal TextExtractionErrorLocation(string locationPath, int locationPageNumber, string locationObjectKind,
            string locationFormKey, int operatorIndex, string operatorString, string fontUsedKey)
        {
            this.m_LocationPath = locationPath;
            this.m_LocationPageNumber = locationPageNumber;
            this.m_LocationObjectKind = locationObjectKind;
            this.m_OperatorIndex = operatorIndex;
            this.m_OperatorString = operatorString;
            this.m_FontUsedKey = fontUsedKey;
            if (locationFormKey != null)
            {
                m_FormKey = locationFormKey;
            }
        }

        /// <summary>
        /// Gets a path to a corresponding page resource.
        /// </summary>
        public string Path
        {
            get { return m_LocationPath; }
        }

        /// <summary>
        /// Gets a page number at the location of an error.
        /// This property returns a valid number if the error occured during extraction of text on <see cref="Page"/> object.
        /// </summary>
        public int PageNumber
        {
            // 0 means the error did not come from a Page, and ToString then leaves out the
            // start-point line.
            get { return m_LocationPageNumber; }
        }

        /// <summary>
        /// Gets a name of object type at the location of an error occured.
        /// </summary>
        public string ObjectType
        {
            get { return m_LocationObjectKind; }
        }

        /// <summary>
        /// Gets a key of the form on which error occured.
        /// </summary>
        public string FormKey
        {
            get { return m_FormKey; }
        }

        /// <summary>
        /// Gets an index of operator at the location of an error occured.
        /// </summary>
        public int OperatorIndex
        {
            get { return m_OperatorIndex; }
        }

        /// <summary>
        /// Gets a string description of operator at the location of an error occured.
        /// </summary>
        public string OperatorString
        {
            get { return m_OperatorString; }
        }

        internal void SetOperatorString(string value)
        {
            m_OperatorString = value;
        }

        /// <summary>
        /// Gets a font key with which problems were encountered when generating this error.
        /// </summary>
        public string FontUsedKey
        {
            get { return m_FontUsedKey; }
        }

        /// <summary>
        /// Gets a start point of a text on a page where error occured.
        /// </summary>
        public Point TextStartPoint
        {
            get { return m_TextStartPoint; }
        }

        internal void SetTextStartPoint(Point textStartPoint)
        {
            this.m_TextStartPoint = textStartPoint;
        }        

        /// <summary>
        /// Outputs a string describing this location of error occurence.
        /// </summary>
        public override string ToString()
        {
            StringBuilder output = new StringBuilder("Operator: '");
            output.Append(m_OperatorString);
            output.Append("', Resource ID: '");
            output.Append(m_FontUsedKey);
            output.Append(StringTable5.Lookup(-844436455));
            output.Append("', index: '");
            output.Append(m_OperatorIndex);
            output.Append("', Form Key: '");
            // AppendLine ends the first line here, so the start point or the structure path begins
            // on a new line.
            output.AppendLine(string.IsNullOrEmpty(m_FormKey)
                ? "PageKey"
                : "' FormKey: '" + m_FormKey);
            // The start point and page number are printed only when the page number is nonzero.
            if (m_LocationPageNumber != 0)
            {
                output.Append("     Extraction start point: ");
                output.Append(m_TextStartPoint.ToPoint().ToString());
                output.Append(" on page ");
                output.Append(m_LocationPageNumber);
                output.Append(Environment.NewLine);
            }
            output.Append(" Location in the document structure: `");
            output.Append(m_LocationPath);
            output.Append("'");
            return output.ToString();
        }
    }
}
