/*
 * Loads PCL data into a document. ReadPages runs a reader and a job runner that fill a queue with
 * page boxes. LoadPclInto then either hands the boxes straight to the document or stamps document
 * info and converts them. Depending on load/save flags and options, ReadPages may instead start a
 * gated runner under a batch controller and return null without waiting. CheckDecryptionState
 * reloads fonts and zeroes a bitmap factory setting, then throws a PdfException, restoring the
 * setting in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DraneZo;

internal sealed class PclLoader : DocumentConverter2
{
	internal static void LoadPclInto(Stream stream, Document document, PclLoadOptions options)
	{
		// The list is null when ReadPages took the batched path.
		List<ResizableBox> list = PclLoader.ReadPages(stream, document, options);
		if (DocumentConverter2.IsEightAndSixteenUnset(document.GetLoadSaveFlags()))
		{
			document.hdqv(list);
			return;
		}
		DocumentConverter2.SetDocumentInfo(document, StringTable5.Lookup(-844451796), DateTime.Now);
		DocumentConverter2.ConvertPages(list, document, options);
	}

	private static List<ResizableBox> ReadPages(Stream stream, Document document, PclLoadOptions options)
	{
		ContextAccessor context;
		ContextAccessor.jph reader = new ContextAccessor.jph(stream, document.FileName);
		context = new ContextAccessor(reader);
		reader.__n5a304576ffac4d37de555371(options.SupressErrors);
		Queue2<ResizableBox> queue = new Queue2<ResizableBox>();
		GatedRunner gatedRunner;
		JobRunner jobRunner = new JobRunner(context, queue);
		context.cjpb(jobRunner);
		reader.__n60cf7e935c5938a8aa6766b4(queue);
		// The batched path is taken when IsTwoAndFourSet holds, or when IsOptionTwoSet does not
		// and both support checks pass.
		if (DocumentConverter2.IsTwoAndFourSet(document.GetLoadSaveFlags()) || (!DocumentConverter2.IsOptionTwoSet(document.GetLoadSaveFlags()) && DocumentConverter2.IsLoadOptionsSupported(options) && DocumentConverter2.IsSaveFormatSupported(SaveFormat.Pdf)))
		{
			gatedRunner = new GatedRunner(context);
			context.cjpb(gatedRunner);
			context.__n6e5eb6fbb9a98da4f7c6b41d(reader);
			// The controller takes its batch size from options; the gated runner is handed to it
			// rather than joined here.
			document.hdpe = new BatchController(false, options.BatchSize, 1);
			document.hdpe.ecdh(gatedRunner, 1, document.hdpe.ggrf());
			return null;
		}
		context.__n6e5eb6fbb9a98da4f7c6b41d(reader);
		// Join() blocks until reading finishes, so the queue is complete before it is drained and
		// the reader's exceptions are copied into options.
		context.__n30b04ee31d308af2d2ded55c().Join();
		options.Exceptions = new List<Exception>(reader.__nd3d79b132358db183f85e6a5());
		List<ResizableBox> list = PclLoader.DrainQueue(queue);
		if (list.Count == 0)
		{
			return list;
		}
		ResizableBox lastBox = list[list.Count - 1];
		// A trailing box whose width or height is 1 or less is dropped, for example a 612 x 0.5
		// last page; only the last box is checked.
		if (lastBox.GetSize().Width <= 1f || lastBox.GetSize().Height <= 1f)
		{
			list.Remove(lastBox);
		}
		return list;
	}

	private static List<ResizableBox> DrainQueue(Queue2<ResizableBox> queue)
	{
		List<ResizableBox> list = new List<ResizableBox>();
		while (queue.Count > 0)
		{
			list.Add(queue.ecsy());
		}
		return list;
	}

	internal static void CheckDecryptionState(Document document, Stream stream, ryp state)
	{
		int savedValue = 0;
		BitmapFactory bitmapFactory = null;
		try
		{
			FontFactory.GetDefault().Reload();
			bitmapFactory = BitmapFactory.bnhw(document.coreDocument.__ncbd6926d3dff3920e619abe1().__n1374713867e8e3372998cc0d());
			savedValue = bitmapFactory.bnhi;
			bitmapFactory.bnhi = 0;
			// This method always ends in an exception, so callers get only its side effects; the
			// finally block clears caches and restores the saved value whenever the factory was
			// obtained.
			throw new PdfException(StringTable5.Lookup(-844451639));
		}
		finally
		{
			TextRunElement.ClearCaches();
			if (bitmapFactory != null)
			{
				bitmapFactory.bnhi = savedValue;
			}
		}
	}
}
