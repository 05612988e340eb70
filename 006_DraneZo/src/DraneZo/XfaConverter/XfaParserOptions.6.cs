/*
 * Holds the settings passed to the XFA converter's parser: a page size, which the constructor
 * requires, plus an optional URI resolver, a base URI and two flags.
 */
using Aspose.Foundation.UriResolver;
using System;
using System.Drawing;

namespace DraneZo.XfaConverter
{
    public class XfaParserOptions
    {
        public XfaParserOptions(SizeF pageSize)
        {
            this.PageSize = pageSize;
        }

        public UriResolver UriResolver { get; set; }

        public SizeF PageSize { get; set; }

        public bool Signed { get; set; }

        public bool EmulateRequierdGroups { get; set; }

        public Uri BasePath { get; set; }
    }
}
