/// <summary>
/// Passes all arguments to DocumentEncryptor.Initialize and returns true whatever the base returns.
/// </summary>
internal sealed class XmlPdfSaver : DocumentEncryptor
{
	public override bool Initialize(System.Xml.XmlTextWriter writer, DraneZo.PdfFormat format, DraneZo.Document document, bool flag, DraneZo.ConvertErrorAction action)
	{
		base.Initialize(writer, format, document, flag, action);
		return true;
	}
}
