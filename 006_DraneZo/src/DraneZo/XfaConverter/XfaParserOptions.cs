/*
 * Holds the settings an XFA parse runs with: a page size given at construction, plus an optional
 * URI resolver, a base URI for relative links, and the Signed and EmulateRequierdGroups flags.
 * Each setting is read and written through a plain property with no checks.
 */
using System;
using System.Drawing;
using Aspose.Foundation.UriResolver;

namespace DraneZo.XfaConverter
{
    public class XfaParserOptions
        {
        private UriResolver _uriResolver = null;
        private Uri basepath = null;
        private SizeF _pageSize;
        private bool _signed = false;
        private bool _emulateRequierdGroups = false;

        /// <summary>
        /// The page size is the only value needed up front. The resolver and base path stay null,
        /// and both flags stay false, until they are set.
        /// </summary>
        public XfaParserOptions(SizeF pageSize)
        {
            _pageSize = pageSize;
        }

        public UriResolver UriResolver
        {
            get { return _uriResolver; }
            set { _uriResolver = value; }
        }

        public SizeF PageSize
        {
            get { return _pageSize; }
            set { _pageSize = value; }
        }

        public bool Signed
        {
            get { return _signed; }
            set { _signed = value; }
        }

        public bool EmulateRequierdGroups
        {
            get { return _emulateRequierdGroups; }
            set { _emulateRequierdGroups = value; }
        }

        /// <summary>
        /// Gets or sets the base path used to resolve relative URLs
        /// </summary>
        public Uri BasePath
        {
            get { return basepath; }
            set { basepath = value; }
        }
    }
}
