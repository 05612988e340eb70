/*
 * Wraps one XMP packet: optional header and trailer processing instructions, an optional meta
 * element, a root metadata block, and a collection of namespace packages that also supplies the
 * property dictionary inherited from MetadataPackage. Packages are added, looked up by namespace
 * URI, removed or cleared through that collection, and the lazily built Schemes view reads and
 * writes the same collection object. GetXmpRepresentation joins the header, the root and meta
 * templates filled with every package's text, and the trailer into one string. Change tracking
 * covers the base package, the meta element and the collection, which HasChanges checks and
 * ResetStore clears together.
 */
namespace GalnoRas.Metadata.Standards.Xmp
{
    using GalnoRas.Metadata.Common;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;
    
    public partial class XmpPacketWrapper : MetadataPackage, IXmpType
    {
        /// <summary>
        /// Created on first read of Schemes and kept afterwards; it holds the same collection
        /// reference as packageCollection, so edits through either are seen by both.
        /// </summary>
        private XmpSchemes schemes;
        private XmpMeta meta;
        private XmpHeaderPI headerPi;
        private XmpTrailerPI trailerPi;
        private XmpMetadataBlock rootPackage;
        private XmpPackageCollection packageCollection;
        /// <summary>
        /// Header and trailer go through their setters, so each is recorded with
        /// MarkPropertyChanged, while the meta element is stored straight into the field, so it is
        /// neither marked nor reset here.
        /// </summary>
        public XmpPacketWrapper(XmpHeaderPI header, XmpTrailerPI trailer, XmpMeta xmpMeta) : base(MetadataType.Xmp)
        {
            this.HeaderPI = header;
            this.TrailerPI = trailer;
            this.meta = xmpMeta;
            SetRootPackage(new XmpMetadataBlock());
            // Every package operation and the inherited property dictionary depend on this
            // collection, so it must be set before any of them is called.
            SetPackageCollection(new XmpPackageCollection(GetDescriptorMap()));
        }
        public XmpHeaderPI HeaderPI
        {
            get => this.headerPi;
            set
            {
                this.headerPi = value;
                MarkPropertyChanged(StringTable.GetTagName(-510154888));
            }
        }
        public XmpMeta Meta
        {
            get => this.meta;
            // Replacing the meta element is recorded as a change; if the store is already dirty,
            // the new element's own change state is reset, and a null value skips that reset.
            set
            {
                this.meta = value;
                MarkPropertyChanged(StringTable.GetTagName(-510154935));
                if (this.meta != null)
                {
                    if (IsStoreDirty())
                    {
                        this.meta.ResetStore();
                    }
                }
            }
        }
        public XmpTrailerPI TrailerPI
        {
            get => this.trailerPi;
            set
            {
                this.trailerPi = value;
                MarkPropertyChanged(StringTable.GetTagName(-510154917));
            }
        }
        public XmpPackage[] Packages => GetPackageCollection().GetPackages();
        public int PackageCount => GetPackageCollection().CountProperties();
        /// <summary>
        /// Built on the first call and cached, so repeated reads return the same view over the
        /// package collection.
        /// </summary>
        public XmpSchemes Schemes
        {
            get
            {
                if (this.schemes == null)
                {
                    this.schemes = new XmpSchemes(GetPackageCollection());
                }
                return this.schemes;
            }
        }
        /// <summary>
        /// The inherited property lookup is answered by the package collection's property map
        /// rather than by a separate store.
        /// </summary>
        internal override IDictionary<string, MetadataProperty> GetPropertyDictionary() => GetPackageCollection().GetPropertyMap();
        internal XmpMetadataBlock GetRootPackage() => this.rootPackage;
        internal void SetRootPackage(XmpMetadataBlock value)
        {
            this.rootPackage = value;
        }
        internal int GetPackageTotal() => GetPackageCollection().CountPackages();
        private XmpPackageCollection GetPackageCollection()
        {
            return this.packageCollection;
        }
        private void SetPackageCollection(XmpPackageCollection value)
        {
            this.packageCollection = value;
        }
        public void AddPackage(XmpPackage package)
        {
            GetPackageCollection().AddPackage(package);
        }
        public XmpPackage GetPackage(string namespaceUri)
        {
            // An empty string is rejected with ArgumentNullException just like null, so callers
            // never reach the collection lookup with a blank URI.
            if (string.IsNullOrEmpty(namespaceUri))
            {
                throw new ArgumentNullException(StringTable.GetTagName(-510154965));
            }
            return GetPackageCollection().FindPackage(namespaceUri);
        }
        public bool ContainsPackage(string namespaceUri)
        {
            if (string.IsNullOrEmpty(namespaceUri))
            {
                throw new ArgumentNullException(StringTable.GetTagName(-510154960));
            }
            // True exactly when GetPackage finds a package; the URI check above duplicates
            // GetPackage's own so the error names this method's argument.
            return this.GetPackage(namespaceUri) != null;
        }
        public void RemovePackage(XmpPackage package)
        {
            GetPackageCollection().RemovePackage(package);
        }
        public void ClearPackages()
        {
            GetPackageCollection().Clear();
        }
        public string GetXmpRepresentation()
        {
            var xmp = new StringBuilder();
            if (this.HeaderPI != null)
            {
                xmp.Append(this.HeaderPI.GetXmpRepresentation());
            }
            // The root block's text is treated as a template: when a meta element exists, the meta
            // text is the outer format string and the root text becomes its first argument, so the
            // root ends up nested inside it.
            var rdf = GetRootPackage().GetXmpRepresentation();
            if (this.Meta != null)
            {
                rdf = string.Format(CultureInfo.InvariantCulture, this.Meta.GetXmpRepresentation(), rdf);
            }
            var xmpPackages = new StringBuilder();
            foreach (XmpPackage package in GetPackageCollection())
            {
                // Each package is written as an opening fragment carrying its serialized text,
                // then its body, then a closing fragment built from the same tag name as the
                // opening one.
                xmpPackages.AppendFormat(StringTable.GetTagName(-510154947), StringTable.GetTagName(-510148537), StringTable.GetTagName(-510154986), package.GetSerializedText());
                xmpPackages.Append(package.GetXmpRepresentation());
                xmpPackages.AppendFormat(StringTable.GetTagName(-510149413), StringTable.GetTagName(-510148537));
            }
            // The combined root and meta text is used as a composite format string whose first
            // placeholder receives all package text; with a template of "<a>{0}</a>" and package
            // text "P" the result is "<a>P</a>", and any unescaped brace in the template makes
            // AppendFormat throw FormatException.
            xmp.AppendFormat(rdf, xmpPackages);
            if (this.TrailerPI != null)
            {
                xmp.Append(this.TrailerPI.GetXmpRepresentation());
            }
            return xmp.ToString();
        }
        internal override void ResetStore()
        {
            // The base store, then the meta element, then the collection are cleared, so a later
            // HasChanges call returns false at every level.
            base.ResetStore();
            if (this.Meta != null)
            {
                this.Meta.ResetStore();
            }
            GetPackageCollection().CommitChanges();
        }
        internal override bool HasChanges()
        {
            if (base.HasChanges() || (this.Meta != null && this.Meta.HasChanges()))
            {
                return true;
            }
            // The base and meta checks come first and short-circuit, so the collection is only
            // asked for pending changes when neither of those reports any.
            return GetPackageCollection().HasPendingChanges();
        }
    }
}
