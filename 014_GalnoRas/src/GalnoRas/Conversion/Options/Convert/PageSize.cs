using GalnoRas.Conversion.Contracts;
using System;
using System.Diagnostics;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Represents page size in document.
    /// </summary>
    /// <seealso cref="GalnoRas.Conversion.Contracts.Enumeration" />
    [Serializable]
    public sealed class PageSize : Enumeration
    {
        // Sizes are in inches. 25.4mm = 1 inch.

        private readonly double _width;
        private readonly double _height;

        [DebuggerNonUserCode]
        public PageSize()
        {
        }

        private PageSize(string value, string description, double width, double height) : base(value, description)
        {
            _width = width;
            _height = height;
        }

        /// <summary>
        /// Converted source size.
        /// </summary>
        public static readonly PageSize A3 = new PageSize("a3", "A3", UnitConverter.MMToInches(297f), UnitConverter.MMToInches(420f));

        /// <summary>
        /// Converted source size.
        /// </summary>
        public static readonly PageSize A4 = new PageSize("a4", "A4", UnitConverter.MMToInches(210f), UnitConverter.MMToInches(297f));

        /// <summary>
        /// Converted source size.
        /// </summary>
        public static readonly PageSize A5 = new PageSize("a5", "A5", UnitConverter.MMToInches(148f), UnitConverter.MMToInches(210f));

        /// <summary>
        /// Converted source size.
        /// </summary>
        public static readonly PageSize B4 = new PageSize("b4", "B4", UnitConverter.MMToInches(250f), UnitConverter.MMToInches(353f));

        /// <summary>
        /// Converted source size.
        /// </summary>
        public static readonly PageSize B5 = new PageSize("b5", "B5", UnitConverter.MMToInches(176f), UnitConverter.MMToInches(250f));

        /// <summary>
        /// Converted user-defined size, set PageWidth and PageHeight properties
        /// </summary>
        public static readonly PageSize Custom = new PageSize("custom", "Custom", UnitConverter.MMToInches(210f), UnitConverter.MMToInches(297f));

        /// <summary>
        /// Converted source size.
        /// </summary>
        public static readonly PageSize EnvelopeDL = new PageSize("envelopeDL", "EnvelopeDL", UnitConverter.MMToInches(110f), UnitConverter.MMToInches(220f));

        /// <summary>
        /// Converted source size.
        /// </summary>
        public static readonly PageSize Executive = new PageSize("executive", "Executive", UnitConverter.InchToInches(7.25f), UnitConverter.InchToInches(10.5f));

        /// <summary>
        /// Converted source size.
        /// </summary>
        public static readonly PageSize Folio = new PageSize("folio", "Folio", UnitConverter.InchToInches(8.5f), UnitConverter.InchToInches(13f));

        /// <summary>
        /// Converted source size.
        /// </summary>
        public static readonly PageSize Ledger = new PageSize("ledger", "Ledger", UnitConverter.InchToInches(17f), UnitConverter.InchToInches(11f));

        /// <summary>
        /// Converted source size.
        /// </summary>
        public static readonly PageSize Legal = new PageSize("legal", "Legal", UnitConverter.InchToInches(8.5f), UnitConverter.InchToInches(14f));

        /// <summary>
        /// Converted source size.
        /// </summary>
        public static readonly PageSize Letter = new PageSize("letter", "Letter", UnitConverter.InchToInches(8.5f), UnitConverter.InchToInches(11f));

        /// <summary>
        /// Converted source size.
        /// </summary>
        public static readonly PageSize Paper10x14 = new PageSize("paper10x14", "Paper10x14", UnitConverter.InchToInches(10f), UnitConverter.InchToInches(14f));

        /// <summary>
        /// Converted source size.
        /// </summary>
        public static readonly PageSize Paper11x17 = new PageSize("paper11x17", "Paper11x17", UnitConverter.InchToInches(11f), UnitConverter.InchToInches(17f));

        /// <summary>
        /// Converted source size.
        /// </summary>
        public static readonly PageSize Quarto = new PageSize("quarto", "Quarto", UnitConverter.InchToInches(8.47f), UnitConverter.InchToInches(10.83f));

        /// <summary>
        /// Converted source size.
        /// </summary>
        public static readonly PageSize Statement = new PageSize("statement", "Statement", UnitConverter.InchToInches(8.5f), UnitConverter.InchToInches(5.5f));

        /// <summary>
        /// Converted source size.
        /// </summary>
        public static readonly PageSize Tabloid = new PageSize("tabloid", "Tabloid", UnitConverter.InchToInches(11f), UnitConverter.InchToInches(17f));

        /// <summary>
        /// Converted page will be as source
        /// </summary>
        public static readonly PageSize Unset = new PageSize("unset", "Unset", 0, 0);

        /// <summary>
        /// Creates the instance of <see cref="PageSize"/> class.
        /// </summary>
        /// <param name="PageWidth">The page width.</param>
        /// <param name="PageHeight">The page height.</param>
        /// <returns>A new instance of <see cref="PageSize"/>.</returns>
        internal static PageSize CreateCustom(float PageWidth, float PageHeight)
        {
            return new PageSize("custom", "Custom", PageWidth, PageHeight);
        }

        /// <summary>
        /// Gets the width of the page.
        /// </summary>
        /// <returns>Width of the page.</returns>
        internal double GetWidth()
        {
            return _width;
        }

        /// <summary>
        /// Gets the height of the page.
        /// </summary>
        /// <returns>Height of the page.</returns>
        internal double GetHeight()
        {
            return _height;
        }
    }
}
