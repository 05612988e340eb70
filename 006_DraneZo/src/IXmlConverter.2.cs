/// <summary>
/// A copyable, mergeable converter from an XmlNode to a bxp.
/// </summary>
internal interface IXmlConverter
{
	IXmlConverter Copy();

	IXmlConverter Merge(IXmlConverter p0);

	bxp Convert(System.Xml.XmlNode p0);
}
