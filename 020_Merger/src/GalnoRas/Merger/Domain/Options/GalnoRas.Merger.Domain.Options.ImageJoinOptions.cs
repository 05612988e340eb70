using GalnoRas.Merger.Domain.Format;
using System.Drawing;

namespace GalnoRas.Merger.Domain.Options
{
    /// <summary>
    /// Options for image join.
    /// </summary>
    public class ImageJoinOptions
    {
        /// <summary>
        /// Initializes an ImageJoinOptions instance.
        /// </summary>
        /// <param name="outputFileFormat">The destination file format.</param>
        /// <param name="order">The image order in resulting document</param>
        public ImageJoinOptions(FileFormat outputFileFormat, Order order) : this(outputFileFormat, order, Color.Transparent)
        {
        }
        /// <summary>
        /// Initializes an ImageJoinOptions instance.
        /// </summary>
        /// <param name="outputFileFormat">The destination file format.</param>
        /// <param name="order">The image order in resulting document</param>
        /// <param name="colorForEmptySpace">Color for empty space</param>
        public ImageJoinOptions(FileFormat outputFileFormat, Order order, Color colorForEmptySpace)
        {
            // The four-argument overload defaults ColorForEmptySpace to Color.Transparent; the
            // output format may not support transparency.
            this.OutputFileFormat = outputFileFormat;
            // Order decides how images are placed in the resulting document.
            this.Order = order;
            this.ColorForEmptySpace = colorForEmptySpace;
        }
        /// <summary>
        /// The destination file format.
        /// </summary>
        public FileFormat OutputFileFormat { get; set; }
        /// <summary>
        /// The image order in resulting document.
        /// </summary>
        public Order Order { get; set; }
        /// <summary>
        /// The fill color for empty space.
        /// </summary>
        public Color ColorForEmptySpace { get; set; }
    }
}
