using GalnoRas.Conversion.Contracts;
using System;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents page and notes position
    /// </summary>
    [Serializable]
    public class PresentationNotesPosition : Enumeration
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PresentationNotesPosition"></see> class.
        /// </summary>
        public PresentationNotesPosition()
        {
        }

        private PresentationNotesPosition(string displayName, string description) : base(displayName, description)
        {
        }

        /// <summary>
        /// No notes position; normal page layout with notes in page bottom
        /// </summary>
        public static readonly PresentationNotesPosition None = new PresentationNotesPosition("No notes position", "Normal page layout with notes in page bottom");

        /// <summary>
        /// The page is truncated horizontally so that only the top of the slide is visible, and the full bottom of the notes are visible
        /// </summary>
        public static readonly PresentationNotesPosition BottomTruncated = new PresentationNotesPosition("The page is truncated horizontally so that only the top of the slide is visible, and the full bottom of the notes are visible", "PPT Viewer compatible");

        /// <summary>
        /// Shows a slide image at the top of the page with the notes under it
        /// </summary>
        public static readonly PresentationNotesPosition BottomFull = new PresentationNotesPosition("Shows a slide image at the top of the page with the notes under it", "Each page/slide on a separate page.");
    }
}
