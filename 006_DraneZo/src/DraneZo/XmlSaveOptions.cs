namespace DraneZo
{
	/// <summary>
	/// Represents Class that provides configurations of options, used while document saving
	/// </summary>
	public class XmlSaveOptions : SaveOptions
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:DraneZo.XmlSaveOptions" /> class.
		/// </summary>
		public XmlSaveOptions()
		{
			// Fixes the output format so callers need not set DocumentFormat themselves.
			base.DocumentFormat = SaveFormat.Xml;
		}
	}
}
