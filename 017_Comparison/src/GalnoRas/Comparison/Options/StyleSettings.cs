using GalnoRas.Comparison.Result;
using System;
using System.Drawing;

namespace GalnoRas.Comparison.Options
{
    /// <summary>
    /// This class represents settings for style changes.
    /// </summary>
    public class StyleSettings
    {
        /// <summary>
        /// Colours start as default(Color), which is Color.Empty, so an unset colour can be told
        /// apart from any named colour by IsEmpty.
        /// </summary>
        private Color fontColor;
        private Color highlightColor;
        private bool isBold;
        private bool isUnderline;
        private bool isItalic;
        private bool isStrikethrough;
        private string startStringSeparator;
        private string endStringSeparator;
        private Size originalSize;
        private char[] wordsSeparators;

        /// <summary>
        /// Only the two string separators get a value here; the flags stay false, OriginalSize
        /// stays Size.Empty and WordsSeparators stays null until assigned.
        /// </summary>
        public StyleSettings()
        {
            StartStringSeparator = "";
            EndStringSeparator = "";
        }

        /// <summary>
        /// Gets or sets the font Color.
        /// </summary>
        /// <value>The color.</value>
        public Color FontColor
        {
            get { return fontColor; }
            set { fontColor = value; }
        }

        /// <summary>
        /// Gets or sets the Highlight Color.
        /// </summary>
        /// <value>The color.</value>
        public Color HighlightColor
        {
            get { return highlightColor; }
            set { highlightColor = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether paragraph is Bold.
        /// </summary>
        /// <value><c>true</c> if this instance is bold; otherwise, <c>false</c>.</value>
        public bool IsBold
        {
            get
            {
                return this.isBold;
            }

            set
            {
                this.isBold = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether paragraph is Underlined.
        /// </summary>
        /// <value><c>true</c> if this instance is Underlined; otherwise, <c>false</c>.</value>
        public bool IsUnderline
        {
            get
            {
                return this.isUnderline;
            }

            set
            {
                this.isUnderline = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether paragraph is Italic.
        /// </summary>
        /// <value><c>true</c> if this instance is Italic; otherwise, <c>false</c>.</value>
        public bool IsItalic
        {
            get
            {
                return this.isItalic;
            }

            set
            {
                this.isItalic = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether paragraph is Strikethrough.
        /// </summary>
        /// <value><c>true</c> if this instance is Strikethrough; otherwise, <c>false</c>.</value>
        public bool IsStrikethrough
        {
            get
            {
                return this.isStrikethrough;
            }

            set
            {
                this.isStrikethrough = value;
            }
        }

        /// <summary>
        /// Stored as given; assigning null undoes the constructor's non-null starting value, so
        /// readers cannot rely on it being non-null.
        /// </summary>
        public string StartStringSeparator
        {
            get { return startStringSeparator; }
            set { startStringSeparator = value; }
        }

        public string EndStringSeparator
        {
            get { return endStringSeparator; }
            set { endStringSeparator = value; }
        }

        /// <summary>
        /// Size is a struct, so callers get a copy and must assign it back to change it.
        /// </summary>
        public Size OriginalSize
        {
            get { return originalSize; }
            set { originalSize = value; }
        }

        /// <summary>
        /// Returns the stored array itself, so editing its elements affects every holder of this
        /// settings object.
        /// </summary>
        public char[] WordsSeparators
        {
            get { return wordsSeparators; }
            set { wordsSeparators = value; }
        }
    }
}
