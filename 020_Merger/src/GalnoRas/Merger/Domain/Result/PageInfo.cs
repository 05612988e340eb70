using System;
using GalnoRas.Merger.Domain.Interfaces;

namespace GalnoRas.Merger.Domain.Result
{
    /// <summary>
    /// Provides information about a page in a document
    /// </summary>
    [Serializable]
    public class PageInfo : IPageInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PageInfo"/> class
        /// </summary>
        /// <param name="number">The number</param>
        /// <param name="visible">Whether visible or not</param>
        public PageInfo(int number, bool visible)
        {
            if (number <= 0)
            {
                throw new ArgumentException("number", "number of page should be greater than zero");
            }

            this.Number = number;

            this.Visible = visible;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PageInfo"/> class
        /// </summary>
        /// <param name="number">The number</param>
        /// <param name="visible">Whether visible or not</param>
        /// <param name="width">The Width value</param>
        /// <param name="height">The Height value</param>
        public PageInfo(int number, bool visible, int width, int height)
        {
            if (number <= 0)
            {
                throw new ArgumentException("number", "number of page should be greater than zero");
            }

            if (width <= 0)
            {
                throw new ArgumentException("width", "Width of page should be greater than zero");
            }

            if (height <= 0)
            {
                throw new ArgumentException("height", "Height of page should be greater than zero");
            }

            this.Number = number;

            this.Visible = visible;

            this.Width = width;

            this.Height = height;
        }

        /// <summary>
        /// Gets the page number
        /// </summary>
        public int Number { get; }

        /// <summary>
        /// Gets the visible value
        /// </summary>
        public bool Visible { get; }

        /// <summary>
        /// Gets the width value
        /// </summary>
        public int Width { get; }

        /// <summary>
        /// Gets the height value
        /// </summary>
        public int Height { get; }
    }
}
