using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GalnoRas.Metadata.Options;
using GalnoRas.Metadata.Standards.Exif;
using GalnoRas.Metadata.Standards.Iptc;
using GalnoRas.Metadata.Standards.Xmp;

namespace GalnoRas.Metadata.Common
{
    /// <summary> Represents a root metadata package class, as supported by the API. </summary>
    public abstract partial class RootMetadataPackage : MetadataPackage
    {
        /// <summary> Gets a file type package with all the information that is unique to the format of the related file. </summary>
        /// <value> The file type information package. </value>
        public FileTypePackage FileType { get { return GetValue(Consts.Package.FileType).ToClass<FileTypePackage>(); } }

        /// <summary>
        /// Writing is off by default, so a derived package must override this to allow saving.
        /// </summary>
        internal virtual bool SupportsWriting() { return false; }

        bool isLoaded;

        internal bool IsLoaded() { return isLoaded; }

        void SetIsLoaded(bool value) { isLoaded = value; }

        Stream contentStream;

        internal Stream GetContentStream() { return contentStream; }

        internal void SetContentStream(Stream value) { contentStream = value; }

        PackageStorage storage;

        internal PackageStorage GetStorage() { return storage; }

        void SetStorage(PackageStorage value) { storage = value; }

        MetadataHandlerRegistry locator;

        internal MetadataHandlerRegistry GetLocator() { return locator; }

        void SetLocator(MetadataHandlerRegistry value) { locator = value; }

        LazyDictionary<string, MetadataProperty> propertyMap;

        internal LazyDictionary<string, MetadataProperty> GetPropertyMap() { return propertyMap; }

        void SetPropertyMap(LazyDictionary<string, MetadataProperty> value) { propertyMap = value; }

        internal override IDictionary<string, MetadataProperty> PropertyDictionary { get { return GetPropertyMap(); } }

        /// <summary>
        /// Reading is on by default; a derived package turns it off by overriding this.
        /// </summary>
        internal virtual bool SupportsReading() { return true; }

        /// <summary>
        /// Sanitize the metadata of the file. Only packages that exist in the loaded metadata context will be sanitized.
        /// </summary>
        /// <returns>Number of packages cleaned.</returns>
        public override int Sanitize()
        {
            // Only packages present at call time are counted, so a second call adds nothing from
            // the XMP, EXIF and IPTC checks.
            int numberOfPackagesCleaned = 0;
            // These checks apply only when the concrete package implements the matching interface.
            var xmp = this as IXmp;
            if (xmp != null && xmp.XmpPackage != null)
            {
                xmp.XmpPackage = null;
                numberOfPackagesCleaned++;
            }
            var exif = this as IExif;
            if (exif != null && exif.ExifPackage != null)
            {
                exif.ExifPackage = null;
                numberOfPackagesCleaned++;
            }
            var iptc = this as IIptc;
            if (iptc != null && iptc.IptcPackage != null)
            {
                iptc.IptcPackage = null;
                numberOfPackagesCleaned++;
            }
            // The base class result is added last, so the total covers both the standard packages
            // and whatever the base removes.
            numberOfPackagesCleaned += base.Sanitize();
            return numberOfPackagesCleaned;
        }

        internal void RegisterProperty(string name, Func<MetadataPackage> getDescriptors, bool required)
        {
            // getDescriptors runs only inside the factory lambda, when the map invokes it, not
            // during registration.
            GetPropertyMap().AddLazy(name, () => new SimplePropertyWrapper(this, name, getDescriptors()), required);
        }

        internal virtual void Load(Stream container)
        {
        }

        internal void WriteTo(Stream container)
        {
           WriteInternal(container);
        }

        internal void SaveToFile(string container)
        {
            // Create truncates an existing file, so the stream starts at position 0 over an
            // empty file.
            using (var stream = File.Open(container, FileMode.Create, FileAccess.ReadWrite))
            {
                WriteInternal(stream);
            }
        }

        /// <summary>
        /// By default there is nothing to expose, so callers get an empty sequence and not null.
        /// </summary>
        internal virtual IEnumerable<IDisposable> ExposePackages() { return Enumerable.Empty<IDisposable>(); }

        /// <summary>
        /// Gets the file extension of the source file.
        /// </summary>
        /// <returns>The file extension of the source file.</returns>
        internal string GetFileExtension()
        {
            // An extension is available only when the content stream is a FileStream; any other
            // stream yields null. Path.GetExtension keeps the dot, as in ".docx", and returns an
            // empty string when the name has none.
            var fileStream = GetContentStream() as FileStream;
            return fileStream != null ? Path.GetExtension(fileStream.Name) : null;
        }

        /// <summary>
        /// Previews are unsupported unless a derived package overrides this.
        /// </summary>
        internal virtual PagePreviewer CreatePreview(PreviewOptions options) { throw CreateNotSupportedException(); }

        internal Exception CreateNotSupportedException()
        {
            return new NotSupportedException("This package type is not supported.");
        }

        /// <summary>
        /// By default there are no pages, so an empty list is returned.
        /// </summary>
        internal virtual ReadOnlyList<PageInfo> GetPagesInfo() { return new ReadOnlyList<PageInfo>(); }
    }
}
