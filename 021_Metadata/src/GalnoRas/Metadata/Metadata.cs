using System.Collections.Generic;
using System.IO;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Options;
using GalnoRas.Metadata.Standards.DublinCore;

namespace GalnoRas.Metadata
{
    /// <summary>
    /// Provides the mechanism for processing metadata in a document file.
    /// </summary>
    public sealed partial class Metadata : System.IDisposable
    {
        #region Private Fields

        /// <summary>
        /// Only the constructors set this, through Initialize. While it stays null, CheckAllocated
        /// makes every operation except FileFormat, GetRootPackage and Dispose throw.
        /// </summary>
        private RootMetadataPackage rootPackage;

        private Stream documentStream;
        /// <summary>
        /// Dispose closes documentStream only when this flag is set.
        /// </summary>
        private bool createdFromStream;

        #endregion

        #region Static Constructor

        static Metadata()
        {
            // A static constructor runs once, before the first instance is created or a static
            // member is used. Type registration is therefore complete before any constructor
            // reaches Initialize.
            TypeRegistrar.EnsureInitialized();
        }

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new <see cref="Metadata"/> instance on the specified path.
        /// By default, file format and metadata type are detected automatically, however it is strongly recommended to set file format setting in the <paramref name="loadOptions"/> in order to improve performance and avoid occasional misdetections.
        /// </summary>
        /// <param name="filePath">Sets the path to the document file to process.</param>
        /// <param name="loadOptions">Holds the file load setting.</param>
        public Metadata(string filePath, LoadOptions loadOptions)
        {
            // The path is checked before File.Open, so a null or empty path fails without opening
            // a file handle.
            ArgumentGuard.ThrowIfNullOrEmpty(filePath, "filePath");

            // do not use using here as Stream must be alive to save the document back to same file
#pragma warning disable CA2000 // Dispose objects before losing scope
            var documentStream = File.Open(filePath, FileMode.Open, FileAccess.ReadWrite);
#pragma warning restore CA2000 // Dispose objects before losing scope
            // No instance exists to dispose the stream if Initialize fails. It is closed here, and
            // the bare throw rethrows the original exception with its stack trace.
            try
            {
                this.Initialize(documentStream, loadOptions, true);
            }
            catch
            {
                documentStream.Close();
                throw;
            }
        }

        /// <summary>
        /// Initializes a new <see cref="Metadata"/> instance with the specified document stream.
        /// By default, file format and metadata type are detected automatically, however it is strongly recommended to set file format setting in the <paramref name="loadOptions"/> in order to improve performance and avoid occasional misdetections.
        /// </summary>
        /// <param name="document">The document stream to use.</param>
        /// <param name="loadOptions">Holds the file load setting.</param>
        public Metadata(Stream document, LoadOptions loadOptions)
        {
            ArgumentGuard.ThrowIfNull(document, "document");

            // This path passes false where the file-path constructor passes true.
            this.Initialize(document, loadOptions, false);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the detected file format of the loaded document.
        /// Returns <see cref="GalnoRas.Metadata.Common.FileFormat.Unknown"/> if document format is not recognized yet, for example in <see cref="GalnoRas.Metadata.Options.LoadOptions.MetadataType"/> with <see cref="GalnoRas.Metadata.Common.MetadataType.Custom"/>, <see cref="GalnoRas.Metadata.Common.MetadataType.Exif"/> or <see cref="GalnoRas.Metadata.Common.MetadataType.Xmp"/>.
        /// </summary>
        public FileFormat FileFormat
        {
            // Reading this property never throws, even when no root package was built.
            get { return this.rootPackage != null ? this.rootPackage.FileType.FileFormat : FileFormat.Unknown; }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Returns root object who contains all metadata packages and properties.
        /// </summary>
        /// <returns>The root package.</returns>
        public RootMetadataPackage GetRootPackage()
        {
            // Unlike the operations below, this does not call CheckAllocated and returns null when
            // nothing was loaded.
            return this.rootPackage;
        }

        /// <summary>
        /// Returns root object of specified type who contains all metadata packages and properties.
        /// </summary>
        /// <typeparam name="TRoot">The type of returned root package, e.g. <see cref="Formats.Document.WordProcessingRootPackage"/> for *.doc ond *.docx or <see cref="Formats.Spreadsheet.SpreadsheetRootPackage"/> for *.xls and *.xlsx.</typeparam>
        /// <returns>The typed root package.</returns>
        public TRoot GetRootPackage<TRoot>() where TRoot : RootMetadataPackage
        {
            // This is a direct cast. A root package of another type throws InvalidCastException,
            // and a null root package yields null.
            return (TRoot)this.GetRootPackage();
        }

        /// <summary>
        /// Finds document properties by <paramref name="predicate"/>.
        /// </summary>
        /// <param name="predicate">The predicate to match properties.</param>
        /// <returns>The collection of found properties.</returns>
        public IEnumerable<MetadataProperty> FindProperties(Func<MetadataProperty, bool> predicate)
        {
            // Every operation from here on calls CheckAllocated first, so a null root package
            // throws instead of causing a NullReferenceException.
            this.CheckAllocated();
            return this.rootPackage.FindProperties(predicate);
        }

        /// <summary>
        /// Finds and updates document properties previously existing in the document by calling their <see cref="MetadataProperty.Set"/> method or <see cref="GalnoRas.Metadata.Common.MetadataProperty.Value"/> property setter.
        /// </summary>
        /// <param name="predicate">The predicate to match properties.</param>
        /// <param name="value">The new value.</param>
        /// <returns>The count of updated properties.</returns>
        public int UpdateProperties(Func<MetadataProperty, bool> predicate, PropertyValue value)
        {
            this.CheckAllocated();
            return this.rootPackage.UpdateProperties(predicate, value);
        }

        /// <summary>
        /// Finds and removes document properties by <paramref name="predicate"/>.
        /// </summary>
        /// <param name="predicate">The predicate to match properties to remove.</param>
        /// <returns>The number of properties removed.</returns>
        public int RemoveProperties(Func<MetadataProperty, bool> predicate)
        {
            this.CheckAllocated();
            return this.rootPackage.RemoveProperties(predicate);
        }

        /// <summary>
        /// Finds nested packages by <paramref name="predicate"/> and for each package adds a property with the specified <paramref name="value"/>.
        /// Properties which already exist in processed packages will be updated.
        /// </summary>
        /// <param name="predicate">The predicate to match packages where the property will be added.</param>
        /// <param name="value">The property value to be set.</param>
        /// <returns>The count of added or updated properties.</returns>
        public int AddProperties(Func<MetadataProperty, bool> predicate, PropertyValue value)
        {
            this.CheckAllocated();
            return this.rootPackage.AddProperties(predicate, value);
        }

        /// <summary>
        /// Finds and add or update document properties previously existing in the document and newly added properties to the document by calling their <see cref="MetadataProperty.Set"/> method or <see cref="GalnoRas.Metadata.Common.MetadataProperty.Value"/> property setter.
        /// </summary>
        /// <param name="predicate">The predicate to match properties.</param>
        /// <param name="value">The new value.</param>
        /// <returns>The count of updated properties.</returns>
        public int SetProperties(Func<MetadataProperty, bool> predicate, PropertyValue value)
        {
            CheckAllocated();
            return rootPackage.SetProperties(predicate, value);
        }

        /// <summary>
        /// Removes all Custom and Dublin Core properties or package with all nested properties.
        /// </summary>
        /// <returns>The number of removed packages and properties.</returns>
        public int Sanitize()
        {
            this.CheckAllocated();
            return this.rootPackage.Sanitize();
        }

        /// <summary>
        /// Saves the changes back to source stream.
        /// <see cref="Save(Stream)"/> is recommended in case the document stream is provided via constructor.
        /// </summary>
        public void Save()
        {
            this.CheckAllocated();
            // Nothing is written to a stream argument here. The write goes through the root
            // package's own notification.
            this.rootPackage.Notify();
        }

        /// <summary>
        /// Saves the changes to the specified stream.
        /// </summary>
        /// <param name="document">The document stream.</param>
        public void Save(Stream document)
        {
            this.CheckAllocated();
            // The loaded state is checked before the argument, so an unloaded instance throws even
            // when the stream is null.
            ArgumentGuard.ThrowIfNull(document, "document");

            this.rootPackage.WriteTo(document);
        }

        /// <summary>
        /// Saves the changes to the specified file path.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        public void Save(string filePath)
        {
            this.CheckAllocated();
            ArgumentGuard.ThrowIfNullOrEmpty(filePath, "filePath");

            // The path is passed to the root package as given. This overload does not use the
            // stream opened by the file-path constructor.
            this.rootPackage.SaveToFile(filePath);
        }

        #endregion

        #region IDisposable implementation

        /// <summary>Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources. </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // Dispose(bool) acts only when disposing is true, so skipping finalization loses no
            // cleanup.
            System.GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// Generates Preview of a document. This allows rendering the document as an image.
        /// </summary>
        /// <param name="previewOptions">Preview options.</param>
        public void GeneratePreview(PreviewOptions previewOptions)
        {
            CheckAllocated();
            ArgumentGuard.ThrowIfNull(previewOptions, "previewOptions");

            // A new preview object is created and run on every call. Its output goes through the
            // CreatePageStream and ReleasePageStream delegates on previewOptions.
            this.rootPackage.CreatePreview(previewOptions).Generate();
        }

        /// <summary>
        /// Get file format and file size of the document loaded.
        /// </summary>
        /// <returns>Document information.</returns>
        public IDocumentInfo GetDocumentInfo()
        {
            CheckAllocated();
            // A new DocumentInfo is built from the current root package on each call.
            return new DocumentInfo(rootPackage);
        }

        #region private members

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.rootPackage != null)
                {
                    // Items yielded by SupportsWriting are disposed before the document stream
                    // below is closed.
                    foreach (System.IDisposable disposable in this.rootPackage.SupportsWriting())
                    {
                        disposable.Dispose();
                    }
                }
                // A stream that was never opened, or that the flag does not mark, is left open for
                // its owner to close.
                if (this.createdFromStream && this.documentStream != null)
                {
                    this.documentStream.Dispose();
                }
            }
        }

        private void CheckAllocated()
        {
            if (this.rootPackage == null)
            {
                // Thrown for every operation that needs a root package when none was loaded.
                throw ExceptionFactory.CreateNotSupportedException();
            }
        }
        #endregion
    }

    /// <summary>
    /// Provides a mechanism for setting up a metered connection
    /// to GalnoRas.Total cloud services to work out consumption for pay per use.
    /// </summary>
    public class Metered
    {
        /// <summary>
        /// Function to set the public and private key to a metered license.
        /// </summary>
        /// <param name="publicKey"></param>
        /// <param name="privateKey"></param>
        public void SetMeteredKey(string publicKey, string privateKey)
        {
            ResourceStreams.CreateAccessor().Invoke(ResourceStreams.GetResourceStream(), "NJrp1M28!c", new object[] { this, publicKey, privateKey });
        }

        /// <summary>
        /// Gets amount of data processed in MB.
        /// </summary>
        /// <returns>amount in MB representing the cost.</returns>
        public static decimal GetConsumptionQuantity()
        {
            // The result is unboxed straight to decimal. A boxed value of any other type throws
            // InvalidCastException, and null throws NullReferenceException.
            return (decimal)ResourceStreams.CreateAccessor().InvokeWithResult(ResourceStreams.GetResourceStream(), "NJrq0M28d$", null);
        }

        /// <summary>
        /// Gets consumption credit usage.
        /// </summary>
        /// <returns>consumption amount paid in credits.</returns>
        public static decimal GetConsumptionCredit()
        {
            return (decimal)ResourceStreams.CreateAccessor().InvokeWithResult(ResourceStreams.GetResourceStream(), "NJrqmM28d$", null);
        }
    }
}
