/*
 * Links a page's node list with a state object from the document's forms: the state stores the
 * list under one key, each node stores the state under another, then document.hfqu() runs.
 */
using DraneZo;

internal sealed class PdfPageAnnotator
{
	internal void AddPageAnnotations(int pageIndex, Document document)
	{
		// Documents without pages or with too few pages are left untouched.
		if (document.Pages != null && document.Pages.Count > pageIndex)
		{
			IPdfDocument pdfDocument = document.rawDocument;
			ifp builder = new ifp();
			IMutableNodeList nodes = builder.cqll(pageIndex, (object)document.Pages.hkbp as IElementNode);
			IChannelState state = pdfDocument.GetForms().__na9da9eac0c02df734c1add76()[StringDecoder2.GetString(1580717382)].GetWav();
			state.__na9da9eac0c02df734c1add76().__n885732ca1f6f240a23f73279(StringDecoder2.GetString(1580231742), (IStreamObject)nodes);
			foreach (IStreamObject item in nodes)
			{
				item.__na9da9eac0c02df734c1add76().__n885732ca1f6f240a23f73279(StringDecoder2.GetString(1580231945), (IStreamObject)state);
			}
			document.hfqu();
		}
	}
}
