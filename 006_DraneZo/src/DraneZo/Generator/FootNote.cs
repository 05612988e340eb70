using System;
using System.Security.Permissions;

namespace DraneZo.Generator
{
    /// <summary>
    /// Represent FootNote element for Paragrapn
    /// </summary>
    [Obsolete("DraneZo.Generator namespace is obsolete")]
    public class FootNote
    {
        private Paragraphs mParagraphs = new Paragraphs();
        /// <summary>
        /// Read and written only through the emitted() overload pair below.
        /// </summary>
        private bool mIsPositioningTextEmitted;
        internal NumberingFormatType mNumberingFormat;
        internal NumberingContinuationType mNumberingContinuation;
        internal Segments mSegments;
        internal TextInfo mTextInfo = new TextInfo();
        internal bool mIsHasTextInFootNote = false;

        /// <summary>
        /// Initializes a new instance of the FootNote class
        /// </summary>
        public FootNote()
        {
            // The field initializer has already created TextInfo. These writes change that object
            // in place and do not go through the TextInfo setter, so no segment copies are made.
            // Defaults are 8pt, WinAnsiEncoding, not embedded, left-aligned, fill rendering,
            // black.
            if (TextInfo == null)
            {
                TextInfo = new TextInfo();
            }
            TextInfo.FontEncoding = @"WinAnsiEncoding";
            TextInfo.IsFontEmbedded = false;
            TextInfo.FontSize = 8.0F;
            TextInfo.IsOverline = false;
            TextInfo.Alignment = AlignmentType.Left;
            TextInfo.RenderingMode = RenderingMode.FillText;
            TextInfo.IsStrikeOut = false;
            TextInfo.IsUnderline = false;
            TextInfo.WordSpace = 0f;
            TextInfo.Color = new Color(System.Drawing.Color.Black);
            // Only this constructor creates Segments. After FootNote(string) Segments stays null
            // and the note is held as a paragraph.
            if (Segments == null)
            {
                Segments = new Segments();
            }
        }

        /// <summary>
        /// Initializes a new instance of the FootNote class with specified note
        /// </summary>
        public FootNote(string note)
        {
            if (TextInfo == null)
            {
                TextInfo = new TextInfo();
            }
            TextInfo.FontEncoding = @"WinAnsiEncoding";
            TextInfo.IsFontEmbedded = false;
            TextInfo.FontSize = 8.0F;
            TextInfo.IsOverline = false;
            TextInfo.Alignment = AlignmentType.Left;
            TextInfo.RenderingMode = RenderingMode.FillText;
            TextInfo.IsStrikeOut = false;
            TextInfo.IsUnderline = false;
            TextInfo.WordSpace = 0f;
            TextInfo.Color = new Color(System.Drawing.Color.Black);
            if (Paragraphs == null)
            {
                Paragraphs = new Paragraphs();
            }
            // The note text becomes a single Text paragraph, added after any existing ones.
            Paragraphs.Add(new Text(note));
        }
        /// <summary>
        /// Overloaded getter and setter pair for the positioning-text flag; the bool argument
        /// selects the setter.
        /// </summary>
        internal bool  emitted()
        {
            return mIsPositioningTextEmitted;
        }

        internal void emitted(bool value)
        {
            this.mIsPositioningTextEmitted = value;
        }

        /// <summary>
        /// Gets a collection of Paragraph objects
        /// </summary>
        public Paragraphs Paragraphs
        {
            get { return mParagraphs; }
            set { mParagraphs = value; }
        }

        /// <summary>
        /// Gets or sets the NumberingFormatType of current instance of FootNote
        /// </summary>
        public NumberingFormatType NumberingFormat
        {
            get { return this.mNumberingFormat; }
            set { this.mNumberingFormat = value; }
        }

        /// <summary>
        /// Gets or sets the NumberingContinuationType of current instance of FootNote
        /// </summary>
        public NumberingContinuationType NumberingContinuation
        {
            get { return this.mNumberingContinuation; }
            set { this.mNumberingContinuation = value; }
        }

        /// <summary>
        /// Gets or sets the Segments collection of current instance of FootNote
        /// </summary>
        public Segments Segments
        {
            get
            {
                return mSegments;
            }
            set
            {
                mSegments = value;
            }
        }

        /// <summary>
        /// Gets or sets the text formatting properties of current instance of FootNote
        /// </summary>
        public TextInfo TextInfo
        {
            get
            {
                return mTextInfo;
            }
            set
            {
                // Each existing segment gets its own clone, so later edits to the assigned
                // TextInfo or to one segment do not reach the others. Segments added afterwards do
                // not receive it. Assigning null while segments exist throws
                // NullReferenceException.
                mTextInfo = value;
                // update TextInfo for all segments
                if (this.Segments != null)
                {
                    foreach (Segment s in this.Segments)
                    {
                        s.TextInfo = mTextInfo.Clone() as TextInfo;
                    }
                }
            }
        }
    }
}
