/*
 * Typed view over the packet's package collection, giving one property per well-known schema. Each
 * getter looks the package up by its namespace URI and casts it to the schema's package type; each
 * setter goes through SetPackage, which removes that namespace when given null and otherwise
 * passes the package to the collection's update. Because the view keeps the collection reference
 * rather than a copy of its packages, reads always reflect later additions and removals made
 * elsewhere on the same collection.
 */
namespace GalnoRas.Metadata.Standards.Xmp
{
    using GalnoRas.Metadata.Standards.Xmp.Schemes;
    
    public sealed class XmpSchemes
    {
        private readonly XmpPackageCollection packages;
        /// <summary>
        /// A null collection is rejected at construction, so every property can use the field
        /// without a check.
        /// </summary>
        internal XmpSchemes(XmpPackageCollection xmpMetaPackage)
        {
            ArgumentGuard.ThrowIfNull(xmpMetaPackage, StringTable.GetTagName(-510155776));
            this.packages = xmpMetaPackage;
        }
        public XmpCameraRawPackage CameraRaw
        {
            // The explicit cast yields null when no package has this URI, and throws
            // InvalidCastException if the package stored under it is of a different type.
            get => (XmpCameraRawPackage) this.packages.FindPackage(StringTable.GetTagName(-510144705));
            set => this.SetPackage(StringTable.GetTagName(-510144705), value);
        }
        public XmpDublinCorePackage DublinCore
        {
            get => (XmpDublinCorePackage) this.packages.FindPackage(StringTable.GetTagName(-510289007));
            set => this.SetPackage(StringTable.GetTagName(-510289007), value);
        }
        public XmpPagedTextPackage PagedText
        {
            get => (XmpPagedTextPackage) this.packages.FindPackage(StringTable.GetTagName(-510150398));
            set => this.SetPackage(StringTable.GetTagName(-510150398), value);
        }
        public XmpPdfPackage Pdf
        {
            get => (XmpPdfPackage) this.packages.FindPackage(StringTable.GetTagName(-510286331));
            set => this.SetPackage(StringTable.GetTagName(-510286331), value);
        }
        public XmpPhotoshopPackage Photoshop
        {
            get => (XmpPhotoshopPackage) this.packages.FindPackage(StringTable.GetTagName(-510148952));
            set => this.SetPackage(StringTable.GetTagName(-510148952), value);
        }
        public XmpBasicPackage XmpBasic
        {
            get => (XmpBasicPackage) this.packages.FindPackage(StringTable.GetTagName(-510286397));
            set => this.SetPackage(StringTable.GetTagName(-510286397), value);
        }
        public XmpDynamicMediaPackage XmpDynamicMedia
        {
            get => (XmpDynamicMediaPackage) this.packages.FindPackage(StringTable.GetTagName(-510145341));
            set => this.SetPackage(StringTable.GetTagName(-510145341), value);
        }
        public XmpMediaManagementPackage XmpMediaManagement
        {
            get => (XmpMediaManagementPackage) this.packages.FindPackage(StringTable.GetTagName(-510150002));
            set => this.SetPackage(StringTable.GetTagName(-510150002), value);
        }
        public XmpRightsManagementPackage XmpRightsManagement
        {
            get => (XmpRightsManagementPackage) this.packages.FindPackage(StringTable.GetTagName(-510149071));
            set => this.SetPackage(StringTable.GetTagName(-510149071), value);
        }
        public XmpBasicJobTicketPackage BasicJobTicket
        {
            get => (XmpBasicJobTicketPackage) this.packages.FindPackage(StringTable.GetTagName(-510145655));
            set => this.SetPackage(StringTable.GetTagName(-510145655), value);
        }
        /// <summary>
        /// The URI is used only for removal; a non-null package is passed on without it, so the
        /// update is based on the package alone.
        /// </summary>
        private void SetPackage(string namespaceUri, XmpPackage package)
        {
            if (package == null)
            {
                this.packages.RemoveNamespace(namespaceUri);
            }
            else
            {
                this.packages.UpdatePackage(package);
            }
        }
    }
}
