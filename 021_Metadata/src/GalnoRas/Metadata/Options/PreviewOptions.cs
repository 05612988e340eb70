using System;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Options
{
    /// <summary>
    /// Provides options for generating a document preview.
    /// </summary>
    public class PreviewOptions
    {
        private string cacheFolder;
        private int maxDiskSpaceForCache;
        private int maxMemoryForCache;
        /// <summary>
        /// Width and Height stay 0 unless they are set.
        /// </summary>
        private int width;
        private int height;
        /// <summary>
        /// This stays null unless a page list is assigned.
        /// </summary>
        private int[] pageNumbers;
        /// <summary>
        /// This defaults to PNG, the enum member with value 0.
        /// </summary>
        private PreviewFormats previewFormat;
        private CreatePageStream createPageStream;
        /// <summary>
        /// This stays null when the single-argument constructor is used.
        /// </summary>
        private ReleasePageStream releasePageStream;

        /// <summary>
        /// Initializes a new instance of the <see cref="PreviewOptions"/> class specifying a delegate to create a page stream where the page will be saved as an image.
        /// </summary>
        /// <param name="createPageStream">The function converting the <see cref="PreviewPageData"/> to a concrete page stream.</param>
        public PreviewOptions(CreatePageStream createPageStream) : this()
        {
            // Chaining to the private constructor applies the cache defaults before the delegate
            // is stored.
            this.CreatePageStream = createPageStream;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PreviewOptions"/> class specifying a delegate to create a page stream where the page will be saved as an image and a delegate to release a page stream.
        /// </summary>
        /// <param name="createPageStream">The function converting the <see cref="PreviewPageData"/> to a concrete page stream.</param>
        /// <param name="releasePageStream">The action when the page has been converted to an image. Used for flush/close the page stream.</param>
        public PreviewOptions(CreatePageStream createPageStream, ReleasePageStream releasePageStream) : this()
        {
            this.CreatePageStream = createPageStream;
            this.ReleasePageStream = releasePageStream;
        }

        /// <summary>
        /// This constructor is private, so instances are only created through the constructors that
        /// take a CreatePageStream delegate.
        /// </summary>
        private PreviewOptions()
        {
            // GetTempPath returns a path ending with a directory separator.
            CacheFolder = System.IO.Path.GetTempPath();
            // 1024 * 1024 * 1024 = 1,073,741,824 bytes (1 GiB). Because the property is an int, no
            // limit above 2,147,483,647 bytes can be set.
            MaxDiskSpaceForCache = 1024 * 1024 * 1024;
            MaxMemoryForCache = 1024 * 1024 * 1024;
        }

        /// <summary>
        /// An attribute allows setting a path to the folder on disk where a document rendering cache will be generated.
        /// </summary>
        public string CacheFolder
        {
            get { return this.cacheFolder; }
            set { this.cacheFolder = value; }
        }

        /// <summary>
        /// An attribute that allows to provide the maximum of allowed disk usage space (in bytes) for caches data generated while document rendering.
        /// </summary>
        public int MaxDiskSpaceForCache
        {
            get { return this.maxDiskSpaceForCache; }
            set { this.maxDiskSpaceForCache = value; }
        }

        /// <summary>
        /// An attribute that allows to provide the maximum of allowed memory usage space (in bytes) for caches data generated while document rendering.
        /// </summary>
        public int MaxMemoryForCache
        {
            get { return this.maxMemoryForCache; }
            set { this.maxMemoryForCache = value; }
        }

        /// <summary>
        /// An attribute that allows setting the resulting image width in pixels, document content will be scaled to fit into specified width.
        /// </summary>
        public int Width
        {
            get { return this.width; }
            set { this.width = value; }
        }

        /// <summary>
        /// An attribute that allows setting the resulting image height in pixels, document content will be scaled to fit into specified height.
        /// </summary>
        public int Height
        {
            get { return this.height; }
            set { this.height = value; }
        }

        /// <summary>
        /// An attribute that allows setting a list of specific document pages for rendering.
        /// </summary>
        public int[] PageNumbers
        {
            get { return this.pageNumbers; }
            set { this.pageNumbers = value; }
        }

        /// <summary>
        /// An attribute that allows setting the format of the resulting images.
        /// </summary>
        public PreviewFormats PreviewFormat
        {
            get { return this.previewFormat; }
            set { this.previewFormat = value; }
        }

        /// <summary>
        /// Delegate for the <see cref="PreviewOptions.CreatePageStream"/> method.
        /// Resulting images are exposed via <see cref="CreatePageStream"/> for a developer to handle them further on.
        /// For example, save the image to a remote cloud service.
        /// The <see cref="CreatePageStream"/> method should create a concrete stream for the page.
        /// The method has <see cref="PreviewPageData"/> parameter that defines a cached image of the file page.
        /// The <see cref="PreviewPageData.Stream"/> field of the parameter points to the cached page image.
        /// </summary>
        public CreatePageStream CreatePageStream
        {
            get { return this.createPageStream; }
            set { this.createPageStream = value; }
        }

        /// <summary>
        /// Delegate for the <see cref="PreviewOptions.ReleasePageStream"/> method.
        /// A developer has the <see cref="CreatePageStream"/> for a developer to handle them further on.
        /// For example, save the image to a remote cloud service, after that creates a particular stream for the image and
        /// passes it back to the library.
        /// The <see cref="ReleasePageStream"/> method uses for allow to the developer make sure the stream use is completed and it is safe to close/flush the concrete page stream.
        /// The person doesn't need to check in every stream implementation whether a stream has already flushed or not.
        /// </summary>
        public ReleasePageStream ReleasePageStream
        {
            get { return this.releasePageStream; }
            set { this.releasePageStream = value; }
        }

        /// <summary>
        /// Member order fixes the values, and PNG at 0 is the default for PreviewFormat. Reordering
        /// the members changes the default.
        /// </summary>
        public enum PreviewFormats
        {
            /// <summary>
            /// PNG file format.
            /// </summary>
            PNG,

            /// <summary>
            /// JPEG file format.
            /// </summary>
            JPEG,

            /// <summary>
            /// BMP file format.
            /// </summary>
            BMP
        }
    };
}
