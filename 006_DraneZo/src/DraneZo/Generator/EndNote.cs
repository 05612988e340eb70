using System;
using System.Security.Permissions;

namespace DraneZo.Generator
{
    /// <summary>
    /// Represents EndNote element which contains a reference or comment on a specific point in the document
    /// </summary>
    [Obsolete("DraneZo.Generator namespace is obsolete")]
    public class EndNote : FootNote
    {        
        private NumberingContinuationType mNumberingContinuation;
        private EndNotePositioningType mEndNotePositioning;

        /// <summary>
        /// Constructor for this class
        /// </summary>
        public EndNote(){}

        /// <summary>
        /// Constructor for this class. Add text content to EndNote.
        /// </summary>
        public EndNote(string content)
        {
            // The base FootNote() constructor has already run, so endnote text gets the footnote
            // defaults (8pt, WinAnsiEncoding, black). The content becomes one Text paragraph.
            if (Paragraphs == null)
            {
                Paragraphs = new Paragraphs();
            }
            Paragraphs.Add(new Text(content));
        }            

        /// <summary>
        /// Gets or sets value of NumberingContinuationType
        /// </summary>
        public NumberingContinuationType NumberingContinuation
        {
            get { return this.mNumberingContinuation; }
            set
            {
                // Endnotes refuse per-page numbering: an ApplicationException is thrown and the
                // stored value stays unchanged. This property hides the FootNote one and keeps its
                // own field, so a value set through a FootNote reference is neither checked nor
                // read here.
                if (value == NumberingContinuationType.ContinuationInPage)
                {
                    throw new System.ApplicationException(StringTable.GetString(1640792201));
                }
                this.mNumberingContinuation = value;
            }
        }

        /// <summary>
        /// Gets or sets value of EndNotePositioningType
        /// </summary>
        public EndNotePositioningType EndNotePositioning
        {
            get { return this.mEndNotePositioning; }
            set { this.mEndNotePositioning = value; }
        }
    }
}
