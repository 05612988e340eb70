internal interface IConvertOptions
{
	/// <summary>
	/// Two entry points: one takes an explicit writer, format and document, the other a bundled
	/// options object.
	/// </summary>
	bool Convert(System.Xml.XmlTextWriter writer, DraneZo.PdfFormat format, DraneZo.Document document, bool validateOnly, DraneZo.ConvertErrorAction errorAction);

	bool Convert(DraneZo.PdfFormatConversionOptions options);
}
