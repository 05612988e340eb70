/*
 * Maps the Document, PdfFileEditor and PdfExtractor facades to the handle each exposes through
 * IOwnerHolder, then through bssg to an ActionKind. Each getter returns null for a null argument
 * without casting, so the Adapt methods pass null to bssg in that case.
 */
using DraneZo;
using DraneZo.Facades;

internal static partial class PdfAdapters
{
	public static object GetNativeHandle(Document document)
	{
		object result = null;
		if (document != null)
		{
			result = ((IOwnerHolder)document).__n2e06de87a5801776d4f83f59();
		}
		return result;
	}

	public static object GetNativeHandleEditor(PdfFileEditor editor)
	{
		object result = null;
		if (editor != null)
		{
			result = ((IOwnerHolder)editor).__n2e06de87a5801776d4f83f59();
		}
		return result;
	}

	public static object GetNativeHandleExtractor(PdfExtractor extractor)
	{
		object result = null;
		if (extractor != null)
		{
			result = ((IOwnerHolder)extractor).__n2e06de87a5801776d4f83f59();
		}
		return result;
	}

	public static ActionKind Adapt(Document document)
	{
		return bssg(GetNativeHandle(document));
	}

	public static ActionKind AdaptEditor(PdfFileEditor editor)
	{
		return bssg(GetNativeHandleEditor(editor));
	}

	public static ActionKind AdaptExtractor(PdfExtractor extractor)
	{
		return bssg(GetNativeHandleExtractor(extractor));
	}
}
