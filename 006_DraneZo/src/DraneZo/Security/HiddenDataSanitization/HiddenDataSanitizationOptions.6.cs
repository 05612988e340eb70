/*
 * Collects switches for stripping hidden data from a PDF: annotations, search index and private
 * info, forms, layers, scripts and actions, metadata and attachments. It also offers optional
 * page-to-image conversion with a DPI and image compression settings. Each flag starts false and
 * ImageDpi starts at 150. The properties only store values and enforce no range.
 */
using DraneZo.Optimization;

namespace DraneZo.Security.HiddenDataSanitization
{
	public sealed class HiddenDataSanitizationOptions
	{
		/// <summary>
		/// Stays null unless assigned; All does not assign it.
		/// </summary>
		private ImageCompressionOptions _imageCompressionOptions;
		private bool _convertPagesToImages;
		/// <summary>
		/// 150 standard value
		/// </summary>
		private int _imageDpi = 150;
		private bool _removeAnnotations;
		private bool _removeSearchIndexAndPrivateInfo;
		private bool _flattenForms;
		private bool _flattenLayers;
		private bool _removeJavaScriptsAndActions;
		private bool _removeMetadata;
		private bool _removeAttachments;

		public HiddenDataSanitizationOptions()
		{
		}

		public ImageCompressionOptions ImageCompressionOptions { get => _imageCompressionOptions; set => _imageCompressionOptions = value; }

		public bool ConvertPagesToImages { get => _convertPagesToImages; set => _convertPagesToImages = value; }
		public int ImageDpi { get => _imageDpi; set => _imageDpi = value; }
		public bool RemoveAnnotations { get => _removeAnnotations; set => _removeAnnotations = value; }
		public bool RemoveSearchIndexAndPrivateInfo { get => _removeSearchIndexAndPrivateInfo; set => _removeSearchIndexAndPrivateInfo = value; }
		public bool FlattenForms { get => _flattenForms; set => _flattenForms = value; }
		public bool FlattenLayers { get => _flattenLayers; set => _flattenLayers = value; }
		public bool RemoveJavaScriptsAndActions { get => _removeJavaScriptsAndActions; set => _removeJavaScriptsAndActions = value; }
		public bool RemoveMetadata { get => _removeMetadata; set => _removeMetadata = value; }
		public bool RemoveAttachments { get => _removeAttachments; set => _removeAttachments = value; }

		/// <summary>
		/// Apllies all HiddenDataSanitization options
		/// </summary>
		/// <returns>new instance</returns>
		public static HiddenDataSanitizationOptions All()
		{
			// Turns on every removal and flattening flag but leaves ConvertPagesToImages false.
			// ImageDpi therefore stays at 150 and ImageCompressionOptions stays unset.
			return new HiddenDataSanitizationOptions
			{
				ConvertPagesToImages = false,
				FlattenForms = true,
				RemoveAnnotations = true,
				RemoveJavaScriptsAndActions = true,
				RemoveMetadata = true,
				RemoveAttachments = true,
				RemoveSearchIndexAndPrivateInfo = true,
				FlattenLayers = true
			};
		}
	}
}
