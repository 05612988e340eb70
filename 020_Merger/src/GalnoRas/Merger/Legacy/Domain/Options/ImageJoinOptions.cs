using System;
using System.Drawing;
using GalnoRas.Merger.Legacy.Domain.Format;

namespace GalnoRas.Merger.Legacy.Domain.Options
{
    /// <summary>
    /// Options that can be used in the ImageMerger.Join method when joining images.
    /// </summary>
    [Obsolete("This class is obsolete and will be available till January 2020 (v20.1)")]
    public class ImageJoinOptions
    {
        private FileFormat outputFileFormat;
        private Order order;
        private Color colorForEmptySpace;

        /// <summary>
        /// Initializes a new instance of ImageJoinOptions class with a specific output format and order for images placement.
        /// </summary>
        /// <param name="outputFileFormat">The output file format.</param>
        /// <param name="order">The order value.</param>
        public ImageJoinOptions(FileFormat outputFileFormat, Order order)
            : this(outputFileFormat, order, Color.Transparent)
        {

        }

        /// <summary>
        /// Initializes a new instance of ImageJoinOptions class with a specific output format, order for images placement and color for empty space.
        /// </summary>
        /// <param name="outputFileFormat">The output file format.</param>
        /// <param name="order">The order value.</param>
        /// <param name="colorForEmptySpace">The empty space color.</param>
        public ImageJoinOptions(FileFormat outputFileFormat, Order order, Color colorForEmptySpace)
        {
            OutputFileFormat = outputFileFormat;
            Order = order;
            ColorForEmptySpace = colorForEmptySpace;
        }

        /// <summary>
        /// Gets or sets the output file format.
        /// </summary>
        public FileFormat OutputFileFormat
        {
            get { return outputFileFormat; }
            set { outputFileFormat = value; }
        }

        /// <summary>
        /// Gets or sets the join order.
        /// </summary>
        public Order Order
        {
            get { return order; }
            set { order = value; }
        }

        /// <summary>
        /// Gets or sets the empty space color.
        /// </summary>
        public Color ColorForEmptySpace
        {
            get { return colorForEmptySpace; }
            set { colorForEmptySpace = value; }
        }
    }
}
