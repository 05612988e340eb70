/*
 * Holds the settings an XFA parse reads: a page size that must be given at construction, plus an
 * optional URI resolver, base URI and two flags that stay null or false until set. Every property
 * just reads or writes its field.
 */
using System;
using System.Drawing;
using Aspose.Foundation.UriResolver;

namespace DraneZo.XfaConverter
{
    public class XfaParserOptions
    {
        private UriResolver uriResolver;
        private Uri basePath;
        private SizeF pageSize;
        private bool signed;
        private bool emulateRequiredGroups;

        public XfaParserOptions(SizeF pageSize)
        {
            this.pageSize = pageSize;
        }

        public UriResolver UriResolver { get => uriResolver; set => uriResolver = value; }
        public SizeF PageSize { get => pageSize; set => pageSize = value; }

        public bool Signed { get => signed; set => signed = value; }

        public bool EmulateRequierdGroups { get => emulateRequiredGroups; set => emulateRequiredGroups = value; }

        public Uri BasePath { get => basePath; set => basePath = value; }
    }
}
