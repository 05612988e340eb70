/*
 * Opens a stream as a presentation or PostScript document and renders it into a recording device
 * to collect sized items. Both methods rewind the stream first, so the same stream can be passed
 * again, and both throw NamedCounter carrying the count found when the page number is out of
 * range.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed class DocumentReader
{
	private static PresentationDocument OpenPresentation(Stream stream)
	{
		PresentationDocument document = new PresentationDocument(stream, new ResourceResolver2());
		DelegateLocator.DispatchPayload(document, true, StringDecoder2.GetString(1580706615));
		return document;
	}

	private static PostScriptDocument OpenPostScript(Stream stream)
	{
		PostScriptDocument document = new PostScriptDocument(stream);
		DelegateLocator.DispatchPayload(document, true, StringDecoder2.GetString(1580706615));
		return document;
	}

	internal static List<SizedItem> ExtractPageElements(Stream stream, int pageNumber, bool boxModel)
	{
		stream.Position = 0L;
		using PresentationDocument document = OpenPresentation(stream);
		if (pageNumber < 1 || pageNumber > document.GetTotalShapeCount())
		{
			throw new NamedCounter(StringDecoder2.GetString(1579583531), document.GetTotalShapeCount());
		}
		RecordingGraphics graphics = new RecordingGraphics();
		RenderState8 state = new RenderState8();
		// With boxModel false only the requested page is set in the render state; with true no
		// page list is set before Execute.
		if (!boxModel)
		{
			state.SetValues(new int[1] { pageNumber });
		}
		document.Execute(graphics, state);
		List<SizedItem> list = new List<SizedItem>();
		// Items from every recorded page are flattened into one list in page order.
		for (int i = 0; i < graphics.GetPages().Count; i++)
		{
			for (int j = 0; j < graphics.GetPages()[i].Count; j++)
			{
				list.Add(graphics.GetPages()[i][j]);
			}
		}
		return list;
	}

	internal static List<SizedItem> GetPageSizes(Stream stream, int pageNumber)
	{
		stream.Position = 0L;
		PostScriptDocument document = OpenPostScript(stream);
		PageRenderer7 renderer = new PageRenderer7();
		document.Execute(renderer, new ImageExportOptions2(true));
		List<SizedItem> result;
		if (renderer.InternalDevice.GetSizes().Count == 0)
		{
			// When the renderer reports no sizes, page 1 or lower still succeeds with a single
			// default 595 by 842 item; any higher page throws.
			if (pageNumber > 1)
			{
				throw new NamedCounter(StringDecoder2.GetString(1579583549), 1);
			}
			result = new List<SizedItem> { new SizedItem(595f, 842f) };
		}
		else
		{
			if (pageNumber < 1 || pageNumber > renderer.InternalDevice.GetSizes().Count)
			{
				throw new NamedCounter(StringDecoder2.GetString(1579583549), renderer.InternalDevice.GetSizes().Count);
			}
			// The whole size list is returned, not only the entry for pageNumber.
			result = renderer.InternalDevice.GetSizes();
		}
		return result;
	}
}
