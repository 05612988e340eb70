using System.Text;

namespace DraneZo.Text
{
    /// <summary>
    /// Describes the location that generated a error while processing a PDF file.
    /// </summary>
    public sealed class TextExtractionErrorLocation
    {
        private string _path = string.Empty;
        /// <summary>
        /// These values are only defaults. The constructor overwrites every field except
        /// _textStartPoint, and _formKey stays empty when imagesPlacedKey is null.
        /// </summary>
        private int _pageNumber = -1;
        private string _objectType;
        private string _formKey = string.Empty;
        private int _operatorIndex = -1;
        private string _operatorString = string.Empty;
        private string _fontUsedKey;
        /// <summary>
        /// Stays (0, 0) until SetTextStartPoint is called.
        /// </summary>
        private Point _textStartPoint = new Point(0, 0);

        /// <summary>
        /// imagesPlacedKey is what FormKey returns.
        /// </summary>
        internal TextExtractionErrorLocation(
            string path, int pageNumber, string objectType, string imagesPlacedKey,
            int operatorIndex, string fontUsedKey, string operatorString)
        {
            _path = path;
            _pageNumber = pageNumber;
            _objectType = objectType;
            _operatorIndex = operatorIndex;
            _fontUsedKey = fontUsedKey;
            _operatorString = operatorString;
            if (imagesPlacedKey != null)
                _formKey = imagesPlacedKey;
        }

        /// <summary>
        /// Gets a path to Page, XForm, tiling or annotations that caused the exception.
        /// </summary>
        public string Path
        {
            get
            {
                return this._path;
            }
        }

        /// <summary>
        /// Gets the number of the Page object that caused the exception, it applies only if <see cref="TextAbsorber"/>
        /// was visiting a Page object.
        /// </summary>
        public int PageNumber
        {
            get
            {
                return this._pageNumber;
            }
        }

        /// <summary>
        /// Gets the type of a PDF object where the exception occurred.
        /// </summary>
        public string ObjectType
        {
            get
            {
                return this._objectType;
            }
        }

        /// <summary>
        /// Gets an XForm Resource Name or tiling pattern name, field name for the document form
        /// field that the occurrence of the problem processing an image. It is empty
        /// if no such key was given.
        /// </summary>
        public string FormKey
        {
            get
            {
                return this._formKey;
            }
        }

        /// <summary>
        /// Gets the operator position in a processing list in a page or XForm <see cref="OperatorCollection"/> that
        /// caused the exception.
        /// </summary>
        public int OperatorIndex
        {
            get
            {
                return this._operatorIndex;
            }
        }

        /// <summary>
        /// Gets a string representation of the operator being processed when the
        /// exception occurred.
        /// </summary>
        public string OperatorString
        {
            get
            {
                return this._operatorString;
            }
        }

        internal void SetOperatorString(string operatorString)
        {
            this._operatorString = operatorString;
        }

        /// <summary>
        /// Gets a key for the font being processed, it matches with one of the keys in the
        /// result of a <see cref="Document"/> <see cref="FontAbsorber"/>.
        /// </summary>
        public string FontUsedKey
        {
            get
            {
                return this._fontUsedKey;
            }
        }

        /// <summary>
        /// Gets the x and y coordinates of the starting point where the operator is
        /// supposed to be drawn. This point corresponds to the lower left corner.
        /// </summary>
        public Point TextStartPoint
        {
            get
            {
                return this._textStartPoint;
            }
        }

        internal void SetTextStartPoint(Point textStartPoint)
        {
            this._textStartPoint = textStartPoint;
        }

        /// <summary>
        /// Returns a description of the errors when extracting text by <see cref="TextAbsorber"/>.
        /// </summary>
        /// <returns>Information about current <see cref="TextExtractionErrorLocation"/>.</returns>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder(LocalizedStrings.GetString2(-1500387946));
            builder.Append(_operatorString);
            builder.Append(LocalizedStrings.GetString2(-1500387965));
            builder.Append(_fontUsedKey);
            builder.Append(LocalizedStrings.GetString2(-1500387914));

            builder.Append(LocalizedStrings.GetString2(-1500387936));
            builder.Append(_operatorIndex);
            builder.Append(LocalizedStrings.GetString2(-1500388016));
            // A null or empty form key selects the fixed wording; otherwise the key follows its
            // label.
            builder.AppendLine(string.IsNullOrEmpty(_formKey) ? LocalizedStrings.GetString2(-1500388067) : LocalizedStrings.GetString2(-1500387980) + _formKey);

            // Only a page number of 0 hides the start point and page part; the default of -1 still
            // prints them.
            if (_pageNumber != 0)
            {
                builder.Append(LocalizedStrings.GetString2(-1500388085));
                builder.Append(_textStartPoint.ToPoint().ToString());
                builder.Append(LocalizedStrings.GetString2(-1500388036));
                builder.Append(_pageNumber);
                builder.Append(LocalizedStrings.GetString2(-1499712120));
            }

            builder.Append(LocalizedStrings.GetString2(-1500388059));
            builder.Append(_path);
            // Closes the quote that opens the path part.
            builder.Append('\'');
            return builder.ToString();
        }
    }
}
