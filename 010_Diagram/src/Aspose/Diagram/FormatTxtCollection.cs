using System;
using System.Collections.Generic;

namespace Aspose.Diagram
{
    /// <summary>
    /// Collection of FormatTxt.
    /// </summary>
    public class FormatTxtCollection : Collection<FormatTxt>
    {
        #region Constructors
        /// <summary>
        /// Creates an instance of FormatTxtCollection class.
        /// </summary>
        internal FormatTxtCollection()
            : base()
        {
        }
        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Adds format text.
        /// </summary>
        /// <param name="item">Format text item to add.</param>
        /// <returns>Index added.</returns>
        public int Add(FormatTxt item)
        {
            this.InnerList.Add(item);
            // The item was just appended, so its index is the last one.
            int index = this.InnerList.Count - 1;
            return index;
        }

        /// <summary>
        /// Removes format text.
        /// </summary>
        /// <param name="item">Item to remove.</param>
        public void Remove(FormatTxt item)
        {
            this.InnerList.Remove(item);
        }
        #endregion Public Methods

        #region Internal Methods

        /// <summary>
        /// Get text from collection without separator for word.
        /// </summary>
        /// <returns>Text.</returns>
        internal string GetDisplayText()
        {
            string text = String.Empty;

            foreach (FormatTxt formatTxt in this.InnerList)
            {
                if (formatTxt is Fld)
                {
                    string fldText = formatTxt.Value;
                    int position = fldText.IndexOf('\u0011');
                    if (position != -1)
                    {
                        string subString = fldText.Substring(position + 1);
                        int endPosition = subString.IndexOf('\u0012');
                        if (endPosition != -1)
                        {
                            string subSubstring = subString.Substring(0, endPosition);
                            text += subSubstring;
                        }
                    }
                }

                // Parts that are neither Fld nor Txt add nothing here.
                if (formatTxt is Txt)
                {
                    text += formatTxt.Value;
                }
            }

            return text;
	    }

        /// <summary>
        /// Get text from collection with a marker in place of each field.
        /// </summary>
        /// <returns>Text.</returns>
        internal string GetTextWithFieldMarkers()
        {
            string text = String.Empty;
            // The marker for fields seen so far is held back until the next Txt part arrives.
            bool existField = false;

            foreach (FormatTxt formatTxt in this.InnerList)
            {
                if (formatTxt is Fld)
                {
                    existField = true;
                }
                if (formatTxt is Txt)
                {
                    // Several fields in a row before a Txt give only one U+FFFC. Fields after the
                    // last Txt leave no marker.
                    if (existField)
                    {
                        text += '\xFFFC';
                        existField = false;
                    }
                    text += formatTxt.Value;
                }
            }
            return text;
        }
        #endregion Internal Methods

        #region Public Properties

        /// <summary>
        /// Gets string value.
        /// </summary>
        public string Text
        {
            get
            {
                string text = String.Empty;

                // Plain text and raw field values are joined as stored, with fields keeping their
                // delimiters.
                foreach (FormatTxt formatTxt in this.InnerList)
                {
                    text += formatTxt.Value;
                }

                return text;
            }
        }
        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Set whole text.
        /// </summary>
        /// <param name="text">Text string.</param>
        public void SetWholeText(String text)
        {
            // Every existing part, fields included, is dropped and replaced by one Txt holding the
            // whole string.
            this.InnerList.Clear();
            FormatTxt formatTxt = new Txt(text);
            this.InnerList.Add(formatTxt);
        }
        #endregion Public Methods
    }
}
