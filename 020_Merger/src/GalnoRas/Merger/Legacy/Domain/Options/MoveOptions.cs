using System;
using GalnoRas.Merger.Legacy.Domain.Format;
using GalnoRas.Merger.Legacy.Domain.Options.Contracts;

namespace GalnoRas.Merger.Legacy.Domain.Options
{
    /// <summary>
    /// Options that can be used in the ImageMerger.Move method when moving page to a new position.
    /// </summary>
    [Obsolete("This class is obsolete and will be available till January 2020 (v20.1)")]
    public class MoveOptions : Options.Contracts.Options
    {
        private int pageNumberToMove;
        private int newPageNumber;

        /// <summary>
        /// Initializes a new instance of MoveOptions class from spicified parameters.
        /// </summary>
        public MoveOptions()
        {

        }

        /// <summary>
        /// Initializes a new instance of MoveOptions class from spicified parameters.
        /// </summary>
        /// <param name="fileFormat">The file format.</param>
        /// <param name="password">The password for encrypted documents.</param>
        /// <param name="pageNumberToMove">The page number to move.</param>
        /// <param name="newPageNumber">The new page number.</param>
        public MoveOptions(FileFormat fileFormat, string password, int pageNumberToMove, int newPageNumber)
            : base(fileFormat, password)
        {
            NewPageNumber = newPageNumber;
            PageNumberToMove = pageNumberToMove;
        }

        /// <summary>
        /// Gets or sets the page number to move.
        /// </summary>
        public int PageNumberToMove
        {
            get { return pageNumberToMove; }
            set { pageNumberToMove = value; }
        }

        /// <summary>
        /// Gets or sets the new page number.
        /// </summary>
        public int NewPageNumber
        {
            get { return newPageNumber; }
            set { newPageNumber = value; }
        }
    }
}
