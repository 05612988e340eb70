/*
 * Carries XFA parser settings: a page size given at construction, plus an optional URI resolver,
 * base path and two flags, all stored as plain values without checks.
 */
using System.Drawing;
using Aspose.Foundation.UriResolver;

namespace DraneZo.XfaConverter
{
    public class XfaParserOptions
    {
        private UriResolver uriResolver;

        /// <summary>
        /// PageSize is the only value the constructor sets; the resolver and base path stay null
        /// and both flags stay false until they are assigned.
        /// </summary>
        public XfaParserOptions(SizeF pageSize)
        {
            this.PageSize = pageSize;
        }

        public UriResolver UriResolver
        {
            get { return this.uriResolver; }
            set { this.uriResolver = value; }
        }

        private System.Uri basePath;

        public SizeF PageSize
        {
            get;
            set;
        }

        public bool Signed
        {
            get;
            set;
        }

        public bool EmulateRequierdGroups
        {
            get;
            set;
        }

        public System.Uri BasePath
        {
            get
            {
                return this.basePath;
            }
            set
            {
                this.basePath = value;
            }
        }
    }
}
