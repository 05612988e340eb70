/// <summary>
/// Recursively resets accessor state for a document and then every descendant element, depth first.
/// The document-keys accessor resets the root and the attribute accessor resets each element.
/// </summary>
internal static class TreeResetter
{
	public static void ResetTree(DocumentContext document)
	{
		DocumentContext.DocumentKeys.GetAccessor(document).Reset();
		for (Element6 child = document.FirstElementChild; child != null; child = child.NextElementSibling)
		{
			ResetTree(child);
		}
	}

	public static void ResetTree(Element6 element)
	{
		AttributeAccessor.GetAccessor(element).Reset();
		for (Element6 child = element.FirstElementChild; child != null; child = child.NextElementSibling)
		{
			ResetTree(child);
		}
	}
}
