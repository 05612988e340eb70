using GalnoRas.Conversion.Contracts;
using System;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// HTML rendering modes
    /// </summary>
    [Serializable]
    public class HtmlRenderingModes : Enumeration
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HtmlRenderingModes"></see> class.
        /// </summary>
        public HtmlRenderingModes()
        {
        }

        /// <summary>
        /// The public constructor leaves the instance without a name. Only this private constructor
        /// produces the named values declared below.
        /// </summary>
        private HtmlRenderingModes(string displayName, string description) : base(displayName, description)
        {
        }

        /// <summary>
        /// Renders HTML page in flow (positions the page content as HTML block elements; nested in DIV tags)
        /// </summary>
        public static readonly HtmlRenderingModes Flow = new HtmlRenderingModes("Flow", "Flow HTML rendering mode; <div> tags used to position the page content");

        /// <summary>
        /// Renders HTML page with absolute positioning (positions the page content as HTML inline elements; nested in SPAN tags)
        /// </summary>
        public static readonly HtmlRenderingModes AbsolutePositioning = new HtmlRenderingModes("Absolute positioning", "Absolute positioning HTML rendering mode; <div> tags used to nest pages; <span> tags used to position the page content");
    }
}
