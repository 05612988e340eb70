/*
 * After the base conversion, applies bjyp to the document style with a table string. It then
 * removes two entries from the dictionary reached through bjwd, first registering with bjwx the
 * content streams found under the second entry.
 */
using System.Xml;
using DraneZo;

internal sealed class PdfFontFixer : snk
{
	/// <summary>
	/// Returns quietly when the dictionary can't be read, swallowing any exception. Streams inside
	/// an array are recursed into and registered before this stream; a single stream is registered
	/// without recursion.
	/// </summary>
	private void RegisterStreams(IContentStream2 stream)
	{
		INamedObjectCollection entries = null;
		try
		{
			entries = stream.__nce988007bbac7410c647fb11();
		}
		catch
		{
		}
		if (entries == null)
		{
			return;
		}
		if ((object)entries[StringTable2.ezih(936798978)] is DirectPdfArray)
		{
			IItemList3 items = entries[StringTable2.ezih(936798978)].GetLayout();
			for (int i = 0; i < items.GetCount(); i++)
			{
				if ((object)items[i] is IContentStream2)
				{
					RegisterStreams((object)items[i] as IContentStream2);
				}
			}
		}
		else if ((object)entries[StringTable2.ezih(936798978)] is IContentStream2)
		{
			bjwx().__n7a232d6b64277b27704c6913((object)entries[StringTable2.ezih(936798978)] as IContentStream2);
		}
		bjwx().__n7a232d6b64277b27704c6913(stream);
	}

	private void StripEntries()
	{
		if (bjwd.__na55231e2764044c50b92bd17().__nce988007bbac7410c647fb11()[StringTable2.ezih(937260004)] != null)
		{
			bjwd.__na55231e2764044c50b92bd17().__nce988007bbac7410c647fb11().Remove(StringTable2.ezih(937260004));
		}
		if (bjwd.__na55231e2764044c50b92bd17().__nf7998964aff978089ef1b431() != null)
		{
			RegisterStreams(bjwd.__na55231e2764044c50b92bd17().__nf7998964aff978089ef1b431());
			bjwd.__na55231e2764044c50b92bd17().__nce988007bbac7410c647fb11().Remove(StringTable2.ezih(936627666));
		}
	}

	/// <summary>
	/// StripEntries runs last, and true is returned whatever the base call returned.
	/// </summary>
	public override bool ProcessDocument(XmlTextWriter writer, PdfFormat format, Document document, bool flag, ConvertErrorAction action)
	{
		base.ProcessDocument(writer, format, document, flag, action);
		bjyp(bjwd.GetStyle(), StringTable2.ezih(937276185));
		StripEntries();
		return true;
	}
}
