using System.Collections.Generic;

namespace DraneZo.AI;

/// <summary>
/// Groups image descriptions with the source document, which is given either as a loaded
/// PdfDocument or as a file path.
/// </summary>
public class ImageDescriptionResult
{
	private List<ImageDescription> imageDescriptions;

	private string filePath;

	private PdfDocument pdfDocument;

	/// <summary>
	/// Gets or sets the path from which the PDF document was loaded.
	/// </summary>
	public string FilePath
	{
		get
		{
			return filePath;
		}
		set
		{
			filePath = value;
		}
	}

	/// <summary>
	/// Gets or sets the PdfDocument from which images were extracted.
	/// </summary>
	public PdfDocument PdfDocument
	{
		get
		{
			return pdfDocument;
		}
		set
		{
			pdfDocument = value;
		}
	}

	/// <summary>
	/// Created lazily, so callers never get null and can add to it directly. SetImageDescriptions
	/// with null is reset by the next read.
	/// </summary>
	public List<ImageDescription> ImageDescriptions
	{
		get
		{
			if (imageDescriptions == null)
			{
				imageDescriptions = new List<ImageDescription>();
			}
			return imageDescriptions;
		}
	}

	internal void SetImageDescriptions(List<ImageDescription> value)
	{
		imageDescriptions = value;
	}

	/// <summary>
	/// Indicates whether the PDF document is loaded.
	/// </summary>
	public bool IsPdfDocument
	{
		get
		{
			// A PdfDocument wrapper with no inner Document does not count as loaded.
			if (PdfDocument == null || PdfDocument.Document == null)
			{
				return false;
			}
			return !IsPdfDocumentPath;
		}
	}

	/// <summary>
	/// Gets a value indicating whether the PDF document is loaded from a file path.
	/// </summary>
	public bool IsPdfDocumentPath
	{
		get
		{
			// A loaded PdfDocument takes priority, so a path is ignored whenever a document object
			// is set.
			if (PdfDocument != null)
			{
				return false;
			}
			return FileHelpers.IsPdfFile(FilePath);
		}
	}
}
