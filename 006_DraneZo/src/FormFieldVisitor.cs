/*
 * Visits every page from 1 through the page count and hands each dictionary it finds to the
 * handler with its page number. It then hands over the document-level form map with page number 0.
 * The outline walk calls back into VisitEntry, which forwards qualifying children to the same
 * handler.
 */
using System;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Forms;

internal sealed class FormFieldVisitor : IDisposableMarker
{
	private Document document;

	private IndexChangedHandler handler;

	public FormFieldVisitor(Document document, IndexChangedHandler handler)
	{
		this.document = document;
		this.handler = handler;
	}

	public void Reset()
	{
		int pageCount = document.rawDocument.__n98228cc1f6ab68c8262a0128().__ncb23ac2ea1a944ea435979dd().IntValue();
		List<int> list = new List<int>();
		for (int i = 1; i < pageCount + 1; i++)
		{
			IPageContext page = document.rawDocument.__n98228cc1f6ab68c8262a0128().__n9a598998d5cfa0b26780d608(i);
			// A failure on one page is caught and ignored, so the remaining pages and the form map
			// are still visited.
			try
			{
				if (page.GetResources().__n0b152bd8813a0cfc16cef856() != null && page.GetResources().__n0b152bd8813a0cfc16cef856().__nbb4e4400fd47125570dfa427() != null)
				{
					handler(page.GetResources().__n0b152bd8813a0cfc16cef856().__nbb4e4400fd47125570dfa427(), i);
				}
				OutlineProcessor.__nb76d2a1f932380625d74cecc(page.GetResources().__n0b152bd8813a0cfc16cef856(), list, 0, new IndexChangedHandler(VisitEntry), i);
			}
			catch (Exception)
			{
			}
		}
		INamedValueMap form = Form.hhsq(document);
		if (form != null)
		{
			handler(form, 0);
		}
	}

	private void VisitEntry(INamedValueMap map, int pageNumber)
	{
		// Forwards the child under the fixed key only when HasOsu is true for it, keeping the page
		// number passed in by the outline walk.
		if (map.ContainsKey(StringDecoder2.GetString(1580727635)))
		{
			IStreamObject entry = map.GetChild(StringDecoder2.GetString(1580727635));
			if (entry.HasOsu())
			{
				handler(entry.__na9da9eac0c02df734c1add76(), pageNumber);
			}
		}
	}
}
