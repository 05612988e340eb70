/*
 * Holds the settings for one save: format, a DocumentOwner, file name, base URI, output stream,
 * template flag and horizontal and vertical resolution, each behind a get/set pair with no checks.
 * The DocLoadOptions context is created once with the object and cannot be replaced, so every
 * caller of GetContext receives and changes that same instance.
 */
using System.IO;

internal sealed class DocumentSaveSettings
{
	private Aspose.Doc.wordcore.DocFormat format;

	private DocumentOwner saveOptions;

	private string fileName;

	private bool isTemplate;

	private string baseUri;

	private Stream outputStream;

	private readonly DocLoadOptions context = new DocLoadOptions();

	/// <summary>
	/// Both resolutions start at 192 and keep it until SetDpiX or SetDpiY runs; the setters accept
	/// any int, zero and negatives included.
	/// </summary>
	private int dpiX = 192;

	private int dpiY = 192;

	public DocumentSaveSettings()
	{
	}

	public DocLoadOptions GetContext()
	{
		return context;
	}

	public Aspose.Doc.wordcore.DocFormat GetFormat()
	{
		return format;
	}

	public void SetFormat(Aspose.Doc.wordcore.DocFormat value)
	{
		format = value;
	}

	public DocumentOwner GetSaveOptions()
	{
		return saveOptions;
	}

	public void SetSaveOptions(DocumentOwner value)
	{
		saveOptions = value;
	}

	public int GetDpiX()
	{
		return dpiX;
	}

	public void SetDpiX(int value)
	{
		dpiX = value;
	}

	public int GetDpiY()
	{
		return dpiY;
	}

	public void SetDpiY(int value)
	{
		dpiY = value;
	}

	public string GetFileName()
	{
		return fileName;
	}

	public void SetFileName(string value)
	{
		fileName = value;
	}

	internal string GetBaseUri()
	{
		return baseUri;
	}

	internal void SetBaseUri(string value)
	{
		baseUri = value;
	}

	internal Stream GetOutputStream()
	{
		return outputStream;
	}

	internal void SetOutputStream(Stream value)
	{
		outputStream = value;
	}

	internal bool GetIsTemplate()
	{
		return isTemplate;
	}

	internal void SetIsTemplate(bool value)
	{
		isTemplate = value;
	}
}
