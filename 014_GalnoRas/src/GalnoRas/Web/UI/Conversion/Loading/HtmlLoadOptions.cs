/*
 * Holds HTML load settings and enforces one rule across its setters: page width or height may hold
 * a value only while Engine is Pdf. Setting a dimension under another engine throws, and so does
 * switching Engine away from Pdf while a dimension is set. Set Engine to Pdf before the
 * dimensions, and set the dimensions to null before changing engine. Being a struct, it is copied
 * on assignment, so edit a local value and assign it back to LoadOptions.HtmlLoadOptions.
 */
using System;

namespace Galnoras.Web.UI.Conversion.Loading
{
    public struct HtmlLoadOptions
    {
        private HtmlRenderingEngine _engine;
        private int? _pageWidth;
        private int? _pageHeight;

        /// <summary>
        /// Gets or sets the HTML rendering engine.
        /// </summary>
        /// <value>
        /// The HTML rendering engine 
        /// </value>
        public HtmlRenderingEngine Engine
        {
            get { return _engine;}
            set
            {
                if (value != HtmlRenderingEngine.Pdf)
                {
                    if(_pageHeight.HasValue || _pageWidth.HasValue)
                        ThrowException();
                }

                _engine = value;
            }
        }

        private void ThrowException()
        {
            throw new Exception("Page dimension available only for PDF engine");
        }

        public int? PageWidth
        {
            get
            {
                return _pageWidth;
            }
            set
            {
                // Null is always accepted, which is how a dimension is cleared before the engine
                // changes.
                if (value.HasValue && _engine != HtmlRenderingEngine.Pdf)
                {
                    ThrowException();
                }

                _pageWidth = value;
            }
        }

        public int? PageHeight
        {
            get
            {
                return _pageHeight;
            }
            set
            {
                if (value.HasValue && _engine != HtmlRenderingEngine.Pdf)
                {
                    ThrowException();
                }
                _pageHeight = value;
            }
        }
    }
}
