namespace DraneZo.Security.HiddenDataSanitization
{
	/// <summary>
	/// Represents options for sanitizing hidden data in a PDF.
	/// </summary>
	public sealed class HiddenDataSanitizationOptions
	{
		/// <summary>
		/// Null means the optimizer's own image defaults are kept; only a non-null value is copied
		/// field by field into the optimization options, and only when pages are not rasterized.
		/// </summary>
		DraneZo.Optimization.ImageCompressionOptions imageCompressionOptions = null;
		/// <summary>
		/// When true, the sanitizer rasterizes every page after all other removal steps, so those
		/// steps act on the original content first.
		/// </summary>
		bool convertPagesToImages = false;
		/// <summary>
		/// Only read when ConvertPagesToImages is true. No range check is made here; the value goes
		/// straight into the JPEG device resolution.
		/// </summary>
		int imageDpi = 150;
		/// <summary>
		/// Widget annotations are kept even when this is true, so form fields survive; redaction
		/// annotations are applied before being deleted.
		/// </summary>
		bool removeAnnotations = false;
		/// <summary>
		/// Also strips the AcroForm dictionaries found on the catalog, on pages and on form
		/// XObjects down to a single entry, dropping their XFA streams.
		/// </summary>
		bool removeSearchIndexAndPrivateInfo = false;
		bool flattenForms = false;
		bool flattenLayers = false;
		/// <summary>
		/// Covers document JavaScript, the open action, the document and page lifecycle actions,
		/// and the scripts the stripper removes afterwards.
		/// </summary>
		bool removeJavaScriptsAndActions = false;
		bool removeMetadata = false;
		bool removeAttachments = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="HiddenDataSanitizationOptions"/> class.
		/// </summary>
		public HiddenDataSanitizationOptions() { }

		/// <summary>
		/// Gets or sets the image compression options used when sanitizing hidden data.
		/// </summary>
		/// <value>
		/// An <see cref="Optimization.ImageCompressionOptions"/> instance that defines how images
		/// should be handled during sanitization. If no value is specified, the sanitizer uses default settings.
		/// </value>
		public DraneZo.Optimization.ImageCompressionOptions ImageCompressionOptions
		{
			get => imageCompressionOptions;
			set => imageCompressionOptions = value;
		}

		/// <summary>
		/// Gets or sets a value indicating whether PDF pages should be converted into images.
		/// </summary>
		/// <value>
		/// <c>true</c> if each PDF page should be rendered as an image, replacing all text
		/// and vector content with pixel data. This guarantees removal of hidden or recoverable text
		/// but significantly reduces the quality and size-compression flexibility.
		/// </value>
		public bool ConvertPagesToImages
		{
			get => convertPagesToImages;
			set => convertPagesToImages = value;
		}

		/// <summary>
		/// Gets or sets the target rasterization resolution (DPI) for PDF pages converted to images.
		/// </summary>
		/// <value>
		/// The DPI used when <see cref="ConvertPagesToImages"/> is enabled. Higher values produce
		/// better image quality but increase output size and processing time. The default value is <c>150</c>.
		/// </value>
		public int ImageDpi
		{
			get => imageDpi;
			set => imageDpi = value;
		}

		/// <summary>
		/// Gets or sets a value indicating whether annotations should be removed from the PDF.
		/// </summary>
		/// <value>
		/// <c>true</c> if all PDF annotations should be removed during sanitization; otherwise, <c>false</c>.
		/// </value>
		public bool RemoveAnnotations
		{
			get => removeAnnotations;
			set => removeAnnotations = value;
		}

		/// <summary>
		/// Gets or sets a value indicating whether search indexes and private metadata should be removed.
		/// </summary>
		/// <value>
		/// <c>true</c> to remove PDF search indexes, embedded search metadata, and other
		/// PDF internal search structures that may reveal hidden text.
		/// </value>
		public bool RemoveSearchIndexAndPrivateInfo
		{
			get => removeSearchIndexAndPrivateInfo;
			set => removeSearchIndexAndPrivateInfo = value;
		}

		/// <summary>
		/// Gets or sets a value indicating whether PDF form fields should be flattened.
		/// </summary>
		/// <value>
		/// <c>true</c> if all PDF AcroForm fields should be flattened into the page content. If set to <c>false</c>,
		/// form fields will remain interactive and may still allow extraction of data values.
		/// </value>
		public bool FlattenForms
		{
			get => flattenForms;
			set => flattenForms = value;
		}

		/// <summary>
		/// Gets or sets a value indicating whether PDF layers should be flattened.
		/// </summary>
		/// <value>
		/// <c>true</c> if all PDF content layers should be flattened and merged into the base page content;
		/// otherwise, <c>false</c>.
		/// </value>
		public bool FlattenLayers
		{
			get => flattenLayers;
			set => flattenLayers = value;
		}

		/// <summary>
		/// Gets or sets a value indicating whether JavaScript code and PDF actions should be removed.
		/// </summary>
		/// <value>
		/// <c>true</c> to remove JavaScript, launch actions, submit actions, and other event-triggered
		/// PDF operations that may pose security risks or reveal hidden behaviors.
		/// </value>
		public bool RemoveJavaScriptsAndActions
		{
			get => removeJavaScriptsAndActions;
			set => removeJavaScriptsAndActions = value;
		}

		/// <summary>
		/// Gets or sets a value indicating whether document metadata should be removed.
		/// </summary>
		/// <value>
		/// <c>true</c> to remove standard PDF metadata such as author, title, creation date,
		/// producer, keywords, and XMP metadata streams.
		/// </value>
		public bool RemoveMetadata
		{
			get => removeMetadata;
			set => removeMetadata = value;
		}

		/// <summary>
		/// Gets or sets a value indicating whether embedded attachments should be removed.
		/// </summary>
		/// <value>
		/// <c>true</c> to remove embedded file attachments, attachment annotations, and the
		/// PDF’s attachment name tree.
		/// </value>
		public bool RemoveAttachments
		{
			get => removeAttachments;
			set => removeAttachments = value;
		}

		/// <summary>
		/// Creates a new <see cref="HiddenDataSanitizationOptions"/> object with all sanitization
		/// options enabled, except for image rasterization.
		/// </summary>
		/// <returns>
		/// A <see cref="HiddenDataSanitizationOptions"/> instance configured for maximum removal
		/// of hidden, invisible, and recoverable PDF content while preserving visible page rendering.
		/// </returns>
		public static HiddenDataSanitizationOptions All()
		{
			// ImageDpi and ImageCompressionOptions are left at their defaults here, and
			// ConvertPagesToImages is set false explicitly so callers can opt in to rasterizing.
			return new HiddenDataSanitizationOptions
			{
				ConvertPagesToImages = false,
				FlattenForms = true,
				RemoveAnnotations = true,
				RemoveJavaScriptsAndActions = true,
				RemoveMetadata = true,
				RemoveAttachments = true,
				RemoveSearchIndexAndPrivateInfo = true,
				FlattenLayers = true,
			};
		}
	}
}
