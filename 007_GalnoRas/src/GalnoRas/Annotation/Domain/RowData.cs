using System.Collections.Generic;

namespace GalnoRas.Annotation.Domain
{
    /// <summary>
    /// Describes row information like text proportions, coordinates, scaling and position on the page.	
    /// </summary>
    public class RowData
    {
        /// <summary>
        /// Collection of coordinates of every character of the selected text.
        /// </summary>
        public List<double> CharacterCoordinates { 
            // Both lists start null; nothing in this class creates them, so check before
            // iterating.
            get; 
            set; }

        /// <summary>
        /// Height of the row (in points).
        /// </summary>
        public double LineHeight {
            // Heights, offsets and widths here are all in points.
            get; 
            set; }

        /// <summary>
        /// X coordinate of the first node (character) of the line on the page (in points).
        /// </summary>
        public double LineLeft {
            // Right edge is LineLeft plus LineWidth: a row at 72 with width 200 ends at 272
            // points.
            get; 
            set; }

        /// <summary>
        /// Y coordinate of the row on the page (in points).
        /// </summary>
        public double LineTop {
            get; 
            set; }

        /// <summary>
        /// Width of the row (in points).
        /// </summary>
        public double LineWidth {
            get;
            set; }

        /// <summary>
        /// Represents this row of text as a plain text string.
        /// </summary>
        public string Text { 
            get; 
            set; }

        /// <summary>
        /// Collection of coordinates that separates row text on parts.
        /// </summary>
        public List<double> TextCoordinates {
            get;
            set; }
    }
}
