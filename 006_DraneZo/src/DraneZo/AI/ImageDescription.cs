namespace DraneZo.AI;

/// <summary>
/// One image taken from a PDF page, with its description and the upload result used to reference it
/// later.
/// </summary>
public class ImageDescription
{
	private string name;

	private int pageNumber;

	private byte[] imageBytes;

	private string description;

	private Rectangle rectangle;

	/// <summary>
	/// Internal upload state, reached only through the Get and Set methods so it stays out of the
	/// public surface.
	/// </summary>
	private UploadRequest copilotResult;

	/// <summary>
	/// Image name, for example, Im1.jpg, which corresponds to a resource name in the PDF resource dictionary.
	/// </summary>
	public string Name
	{
		get
		{
			return name;
		}
		set
		{
			name = value;
		}
	}

	/// <summary>
	/// The page number where the image is located in the PDF document.
	/// </summary>
	public int PageNumber
	{
		get
		{
			return pageNumber;
		}
		set
		{
			pageNumber = value;
		}
	}

	/// <summary>
	/// The actual byte data of the image.
	/// </summary>
	public byte[] ImageBytes
	{
		get
		{
			return imageBytes;
		}
		set
		{
			imageBytes = value;
		}
	}

	/// <summary>
	/// Image description text. This is an OCR (Optical Character Recognition) or image description result, which may not represent the actual physical dimensions of the image.
	/// </summary>
	public string Description
	{
		get
		{
			return description;
		}
		set
		{
			description = value;
		}
	}

	/// <summary>
	/// The rectangle area occupied by the image on the PDF page. This is the basis for calculating the physical width (Width = Rectangle.Width) and height (Height = Rectangle.Height) of the image.
	/// </summary>
	public Rectangle Rectangle
	{
		get
		{
			return rectangle;
		}
		set
		{
			rectangle = value;
		}
	}

	internal UploadRequest GetCopilotResult()
	{
		return copilotResult;
	}

	internal void SetCopilotResult(UploadRequest value)
	{
		copilotResult = value;
	}

	/// <summary>
	/// Throws unless an upload result exists, has a response, and that response reports success.
	/// Only then is the returned Id meaningful.
	/// </summary>
	internal string GetFileId()
	{
		if (GetCopilotResult() == null || GetCopilotResult().GetResponse() == null || !GetCopilotResult().GetResponse().IsSuccessful)
		{
			throw new AICopilotException(MessageLookup.DecodeString(1581212527));
		}
		return GetCopilotResult().GetResponse().Id;
	}
}
