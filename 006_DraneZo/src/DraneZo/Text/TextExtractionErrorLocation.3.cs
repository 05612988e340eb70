/*
 * Records where an extraction error happened: document path, page number, object type, form key,
 * operator index and text, font key, and the start point of the last text drawing. Everything is
 * fixed at construction except the operator text and the start point, which have internal setters.
 * ToString turns these into a readable report.
 */
namespace DraneZo.Text
{
    using System;
    using System.Text;

    /// <summary>
    /// Stores information about the document location of errors that occur during text extraction
    /// </summary>
    public sealed class TextExtractionErrorLocation
    {
        private readonly string documentPath;
        private readonly int pageNumber;
        private readonly string objectType;
        /// <summary>
        /// Stays empty when the constructor receives a null object name.
        /// </summary>
        private readonly string formKey = string.Empty;
        private readonly int operatorIndex;
        private string operatorString;
        private readonly string fontKey;
        /// <summary>
        /// Starts at (0, 0) until SetTextStart replaces it.
        /// </summary>
        private Point textStartPoint = new Point(0, 0);

        /// <summary>
        /// The object type is stored and exposed but isn't used by ToString.
        /// </summary>
        internal TextExtractionErrorLocation(string docPath, int pageNum, string objType, string objName, int opIndex, string opString, string fontKey)
        {
            this.documentPath = docPath;
            this.pageNumber = pageNum;
            this.objectType = objType;
            this.operatorIndex = opIndex;
            this.operatorString = opString;
            this.fontKey = fontKey;

            if (objName != null)
            {
                this.formKey = objName;
            }
        }

        public string Path =>
             this.documentPath;

        public int PageNumber =>
             this.pageNumber;

        public string ObjectType =>
             this.objectType;

        public string FormKey =>
            formKey;

        public int OperatorIndex =>
             this.operatorIndex;

        public string OperatorString =>
             this.operatorString;

        internal void SetOperatorText(string operatorString)
        {
            this.operatorString = operatorString;
        }

        public string FontUsedKey =>
             this.fontKey;

        public Point TextStartPoint => textStartPoint;

        internal void SetTextStart(Point textStartPoint)
        {
            this.textStartPoint = textStartPoint;
        }

        public override string ToString()
        {
            StringBuilder output = new StringBuilder("Operator that caused error: ");
            output.Append(this.operatorString);
            output.Append(" using font: ");
            output.Append(this.fontKey);
            output.Append(ResourceStrings.GetString(936942828));
            output.Append(ResourceStrings.GetString(936942842));
            output.Append(this.operatorIndex);
            output.Append(ResourceStrings.GetString(936942730));
            // An empty or null form key prints "No form." in place of the key.
            output.AppendLine(String.IsNullOrEmpty(formKey) ? "No form." : "Form Key: " + formKey);

            // A page number of 0 leaves out the start-point line, while page 3 prints the point
            // followed by " on page 3".
            if (this.pageNumber != 0)
            {
                output.Append("Text start point of last text drawing operator used: ");
                output.Append(textStartPoint.ToPoint().ToString());
                output.Append(" on page ");
                output.Append(this.pageNumber);
                output.Append(Environment.NewLine);
            }

            // The path is wrapped in single quotes and the report ends without a trailing newline.
            output.Append("Document path: '");
            output.Append(this.documentPath);
            output.Append('\'');

            return output.ToString();
        }
    }
}
