/*
 * Carries settings for a parser. The page size is required by the constructor but can be
 * reassigned. It also holds an optional URI resolver, a base URI and two flags. Each property
 * simply reads or writes its field, with no checks.
 */
using System;
using System.Drawing;
using Aspose.Foundation.UriResolver;

namespace DraneZo.XfaConverter
{
    public  class XfaParserOptions
    {
        public XfaParserOptions(SizeF pageSize)
        {
            this.pageSize = pageSize;       
        }

        /// <summary>
        /// Stays null until a caller assigns it.
        /// </summary>
        private UriResolver resolver;
        public UriResolver UriResolver
        {
            get { return resolver; }
            set { resolver = value; }
        }

        private Uri path;
        private SizeF pageSize;

        /// <summary>
        /// Both flags start false until a caller sets them.
        /// </summary>
        private bool isSigned = false;
        private bool emulateRequierdGroups = false;

        public SizeF PageSize
        {
            get { return pageSize; }
            set { this.pageSize = value; }
        }

        public bool Signed
        {
            get { return isSigned; }
            set { isSigned = value; }
        }

        public bool EmulateRequierdGroups
        {
            get { return emulateRequierdGroups; }
            set { emulateRequierdGroups = value; }
        }

        public Uri BasePath
        {
            get { return path; }
            set { path = value; }
        }
    }
}
