/// <summary>
/// XMP field provider tied to an XML node that also reports a marked flag.
/// </summary>
interface IMarkableItem : IXmpFieldProvider, IXmlNodeHolder
{
	bool IsMarked();
}
