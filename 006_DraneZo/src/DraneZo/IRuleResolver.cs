/*
 * Resolves an XmlReaderWrapper into a single TransformedRect or a LayoutBox4.
 */
namespace DraneZo
{
	internal interface IRuleResolver
	{
		TransformedRect Resolve(XmlReaderWrapper p0);

		LayoutBox4 ResolveAll(XmlReaderWrapper p0);
	}
}
