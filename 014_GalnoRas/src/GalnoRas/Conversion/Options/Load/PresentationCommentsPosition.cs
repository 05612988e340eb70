using GalnoRas.Conversion.Contracts;
using System;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Represents page and comments position
    /// </summary>
    [Serializable]
    public class PresentationCommentsPosition : Enumeration
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PresentationCommentsPosition"></see> class.
        /// </summary>
        public PresentationCommentsPosition()
        {
        }

        /// <summary>
        /// The display names and descriptions below are held only as text. How they affect the
        /// layout is decided elsewhere.
        /// </summary>
        private PresentationCommentsPosition(string displayName, string description) : base(displayName, description)
        {
        }

        /// <summary>
        /// No notes position; normal page layout with comments in page bottom
        /// </summary>
        public static readonly PresentationCommentsPosition None = new PresentationCommentsPosition("No comments position", "Normal page layout with comments in page bottom");

        /// <summary>
        /// Position the comments in the bottom of the page (under slide)
        /// </summary>
        public static readonly PresentationCommentsPosition Bottom = new PresentationCommentsPosition("Position the comments in the bottom of the page (under slide)", "PPT Viewer compatible");

        /// <summary>
        /// Position the comments on the right side of the page
        /// </summary>
        public static readonly PresentationCommentsPosition Right = new PresentationCommentsPosition("Position the comments on the right side of the page.", "Recommended");
    }
}
