namespace GalnoRas.Metadata.Xmp
{
    using System;
    using System.Text;

    /// <summary>
    /// XMP packet which holds all XMP information.
    /// </summary>
    /// <version>1.0.0.0</version>
    public class XmpPacketWrapper
    {
        #region Attributes

        private XmpHeaderPI headerPI;
        private XmpMeta meta;
        private XmpTrailerPI trailerPI;
        private XmpRdfRoot rdfRoot;
        private XmpPackageBaseCollection packages;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="XmpPacketWrapper"/> class with the header <see cref="XmpHeaderPI" />, <see cref="XmpMeta" /> and trailer <see cref="XmpTrailerPI" />.
        /// </summary>
        /// <param name="header">The header of XMP packet.</param>
        /// <param name="trailer">The trailer of XMP packet.</param>
        /// <param name="xmpMeta">The xmpmeta element of XMP packet.</param>
        public XmpPacketWrapper(XmpHeaderPI header, XmpTrailerPI trailer, XmpMeta xmpMeta)
        {
            // Header and trailer are stored without a null check, but GetXmpString calls
            // GetXmlValue on both, so both must be non-null before serializing.
            SetHeaderPI(header);
            SetTrailerPI(trailer);
            // Meta may be null; GetXmpString then writes the RDF root without a wrapping element.
            Meta = xmpMeta;
            // A new root declares only the rdf prefix, which its constructor registers.
            SetRdfRoot(new XmpRdfRoot());
            SetPackageCollection(new XmpPackageBaseCollection());
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the packet header, also known as processing instruction (PI).
        /// </summary>
        /// <version>1.0.0.0</version>
        public XmpHeaderPI HeaderPI
        {
            get { return headerPI; }
        }

        /// <summary>
        /// Sets header.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <version>1.0.0.0</version>
        internal void SetHeaderPI(XmpHeaderPI value)
        {
            headerPI = value;
        }

        /// <summary>
        /// Gets element (optional).
        /// </summary>
        /// <version>1.0.0.0</version>
        public XmpMeta Meta
        {
            get { return meta; }
            set { meta = value; }
        }

        /// <summary>
        /// Gets the packet trailer, also known as processing instruction (PI).
        /// </summary>
        /// <version>1.0.0.0</version>
        public XmpTrailerPI TrailerPI
        {
            get { return trailerPI; }
        }

        /// <summary>
        /// Sets trailer.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <version>1.0.0.0</version>
        internal void SetTrailerPI(XmpTrailerPI value)
        {
            trailerPI = value;
        }

        /// <summary>
        /// Gets copy of XMP packages that are currently accessible from this packet.
        /// </summary>
        /// <version>1.0.0.0</version>
        public XmpPackage[] Packages
        {
            // Each call builds a new array, so resizing or reassigning its slots leaves the packet
            // unchanged. The package objects themselves are shared.
            get { return GetPackageCollection().GetPackages(); }
        }

        /// <summary>
        /// Gets the count of XMP packages.
        /// </summary>
        /// <version>1.0.0.0</version>
        public int PackagesCount
        {
            get { return GetPackageCollection().Count; }
        }

        /// <summary>
        /// Gets rdf:RDF root element.
        /// </summary>
        /// <returns>The rdf:RDF root element.</returns>
        /// <version>1.0.0.0</version>
        internal XmpRdfRoot GetRdfRoot()
        {
            return rdfRoot;
        }

        /// <summary>
        /// Sets rdf:RDF root element.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <version>1.0.0.0</version>
        internal void SetRdfRoot(XmpRdfRoot value)
        {
            rdfRoot = value;
        }

        /// <summary>
        /// Gets collection of packages.
        /// </summary>
        /// <returns>Collection of packages.</returns>
        /// <version>1.0.0.0</version>
        private XmpPackageBaseCollection GetPackageCollection()
        {
            return packages;
        }

        /// <summary>
        /// Sets collection of packages.
        /// </summary>
        /// <param name="value">The collection of packages.</param>
        /// <version>1.0.0.0</version>
        private void SetPackageCollection(XmpPackageBaseCollection value)
        {
            packages = value;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets number of properties stored in metadata packages.
        /// </summary>
        /// <returns>Number of properties.</returns>
        /// <version>1.0.0.0</version>
        internal int GetPropertiesCount()
        {
            // Counts keys per package and sums them; an empty packet gives 0.
            var count = 0;
            foreach (XmpPackage package in GetPackageCollection())
            {
                count += package.Keys.Count;
            }
            return count;
        }

        /// <summary>
        /// Adds an XMP package.
        /// </summary>
        /// <param name="package">Instance of <see cref="XmpPackage" />.</param>
        /// <exception cref="ArgumentNullException"><paramref name="package" /> is null.</exception>
        /// <exception cref="ArgumentException">A package with the same schema namespace URI already exists into packet.</exception>
        /// <version>1.0.0.0</version>
        public void AddPackage(XmpPackage package)
        {
            if (package == null)
            {
                throw new ArgumentNullException("package");
            }
            // The lookup compares URIs with OrdinalIgnoreCase, so URIs that differ only in case
            // count as duplicates. A package whose NamespaceUri is null or empty makes this call
            // throw ArgumentNullException for "namespaceUri".
            if (ContainsPackage(package.NamespaceUri))
            {
                throw new ArgumentException("Package with specified namespace URI, already exists into packet.",
                    "package");
            }
            GetPackageCollection().Add(package);
        }

        /// <summary>
        /// Gets package by specific namespace URI.
        /// </summary>
        /// <param name="namespaceUri">The schema namespace URI of needed <see cref="XmpPackage" />.</param>
        /// <returns>Instance of <see cref="XmpPackage" />.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="namespaceUri" /> is null or empty</exception>
        /// <version>1.0.0.0</version>
        public XmpPackage GetPackage(string namespaceUri)
        {
            if (string.IsNullOrEmpty(namespaceUri))
            {
                throw new ArgumentNullException("namespaceUri");
            }
            // Returns the first case-insensitive match, or null when none exists.
            return GetPackageCollection().GetPackage(namespaceUri);
        }

        /// <summary>
        /// Determine whether packet contains package with specific namespace URI.
        /// </summary>
        /// <param name="namespaceUri">namespace URI of needed <see cref="XmpPackage" />.</param>
        /// <returns>True if packet contains package otherwise false.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="namespaceUri" /> is null or empty</exception>
        /// <version>1.0.0.0</version>
        public bool ContainsPackage(string namespaceUri)
        {
            if (string.IsNullOrEmpty(namespaceUri))
            {
                throw new ArgumentNullException("namespaceUri");
            }
            var nsPackage = GetPackage(namespaceUri);
            return (nsPackage != null);
        }

        /// <summary>
        /// Remove <see cref="XmpPackage" /> from packet.
        /// </summary>
        /// <param name="package">Instance of <see cref="XmpPackage" />.</param>
        /// <exception cref="ArgumentNullException"><paramref name="package" /> is null.</exception>
        /// <version>1.0.0.0</version>
        public void RemovePackage(XmpPackage package)
        {
            if (package == null)
            {
                throw new ArgumentNullException("package");
            }
            // Removal uses the list's equality on the instance, not the namespace URI.
            // CollectionBase throws ArgumentException when the package is not in the list.
            GetPackageCollection().Remove(package);
        }

        /// <summary>
        /// Clears all packages from packet.
        /// </summary>
        /// <version>1.0.0.0</version>
        public void ClearPackages()
        {
            GetPackageCollection().Clear();
        }

        /// <summary>
        /// Gets string representation.
        /// </summary>
        /// <returns>The string.</returns>
        /// <version>1.0.0.0</version>
        internal string GetXmpString()
        {
            var sb = new StringBuilder();
            // PI HeaderPI.
            sb.Append(HeaderPI.GetXmlValue());
            // Rough layout: header, newline, Meta wrapping the RDF root, which wraps one
            // rdf:Description per package, newline, trailer.
            sb.Append('\n');

            // rdf:RDF root element.
            var rdfRootValue = GetRdfRoot().GetXmlValue();

            // Data.
            if (Meta != null)
            {
                // Meta's XML is used as a format string, and its {0} receives the RDF root text.
                // That text carries its own literal "{0}", which is inserted but not expanded
                // here.
                rdfRootValue = string.Format(Meta.GetXmlValue(), rdfRootValue);
            }
            var metaStr = new StringBuilder();
            foreach (XmpPackage package in GetPackageCollection())
            {
                // Metadata scheme container.
                metaStr.AppendFormat("<rdf:Description rdf:about=\"{0}\" xmlns:{1}=\"{2}\">", string.Empty,
                    package.XmlNamespace, package.agw());
                metaStr.Append(package.GetXmlValue());
                metaStr.Append('\n');
                metaStr.AppendFormat("</rdf:Description>{0}", string.Empty);
                metaStr.Append('\n');
            }
            // The combined text is now a format string whose one placeholder takes the
            // descriptions. Any other literal brace in Meta's XML or in the root's attribute
            // values makes this call throw FormatException.
            sb.AppendFormat(rdfRootValue, metaStr);
            sb.Append('\n');

            // PI Trailer.
            sb.Append(TrailerPI.GetXmlValue());
            return sb.ToString();
        }

        #endregion
    }
}
