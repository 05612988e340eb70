/*
 * Settings for stripping hidden content from a PDF. Each removal or flattening step is a flag.
 * Further settings can turn pages into images at a given resolution and set image compression
 * options. A new instance does nothing: every flag is false, ImageDpi is 150 and the compression
 * options are null.
 */
using DraneZo.Optimization;

namespace DraneZo.Security.HiddenDataSanitization;

public sealed class HiddenDataSanitizationOptions
{
	private ImageCompressionOptions imageCompressionOptions;

	private bool convertPagesToImages;

	private bool removeAnnotations;

	private bool removeSearchIndexAndPrivateInfo;

	private bool flattenForms;

	private bool flattenLayers;

	private bool removeJavaScriptsAndActions;

	private bool removeMetadata;

	private bool removeAttachments;

	/// <summary>
	/// Defaults to 150. The ImageDpi setter stores any value, including zero or negatives, without
	/// checking.
	/// </summary>
	private int imageDpi = 150;

	public ImageCompressionOptions ImageCompressionOptions
	{
		get
		{
			return imageCompressionOptions;
		}
		set
		{
			imageCompressionOptions = value;
		}
	}

	public bool ConvertPagesToImages
	{
		get
		{
			return convertPagesToImages;
		}
		set
		{
			convertPagesToImages = value;
		}
	}

	public int ImageDpi
	{
		get
		{
			return imageDpi;
		}
		set
		{
			imageDpi = value;
		}
	}

	public bool RemoveAnnotations
	{
		get
		{
			return removeAnnotations;
		}
		set
		{
			removeAnnotations = value;
		}
	}

	public bool RemoveSearchIndexAndPrivateInfo
	{
		get
		{
			return removeSearchIndexAndPrivateInfo;
		}
		set
		{
			removeSearchIndexAndPrivateInfo = value;
		}
	}

	public bool FlattenForms
	{
		get
		{
			return flattenForms;
		}
		set
		{
			flattenForms = value;
		}
	}

	public bool FlattenLayers
	{
		get
		{
			return flattenLayers;
		}
		set
		{
			flattenLayers = value;
		}
	}

	public bool RemoveJavaScriptsAndActions
	{
		get
		{
			return removeJavaScriptsAndActions;
		}
		set
		{
			removeJavaScriptsAndActions = value;
		}
	}

	public bool RemoveMetadata
	{
		get
		{
			return removeMetadata;
		}
		set
		{
			removeMetadata = value;
		}
	}

	public bool RemoveAttachments
	{
		get
		{
			return removeAttachments;
		}
		set
		{
			removeAttachments = value;
		}
	}

	/// <summary>
	/// Turns on every removal and flattening flag but keeps ConvertPagesToImages false. It leaves
	/// ImageDpi at 150 and ImageCompressionOptions null.
	/// </summary>
	public static HiddenDataSanitizationOptions All()
	{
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
