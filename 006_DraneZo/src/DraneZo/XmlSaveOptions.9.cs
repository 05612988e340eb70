namespace DraneZo
{
	/// <summary>
	/// Specifies format options to use when save conversion output to XML.
	/// </summary>
	public class XmlSaveOptions : SaveOptions
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="XmlSaveOptions" />
		/// class with default property values.
		/// </summary>
		public XmlSaveOptions() => hdcq = SaveFormat.Xml;
	}
}
