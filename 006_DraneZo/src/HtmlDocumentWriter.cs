/*
 * Builds a format-specific recorder for a BaseElement and drives an export of a box list through
 * it. The shorter CreateWriter overloads fill in defaults and pass to the six-argument version.
 * That version adjusts the element, then picks Html5Writer or PageSectionBuilder by the element's
 * markup version. WriteDocument copies the element's settings into ExportOptions2 and hands boxes,
 * recorder and options to BatchDispatcher.ProcessBatch, with the recorder disposed afterwards.
 * WriteNodes instead opens a DocumentReader on the path and submits the boxes through
 * SubmitRequests.
 */
using System;
using System.Collections.Generic;

internal sealed class HtmlDocumentWriter
{
	internal static GraphicsRecorder CreateWriter(BaseElement element, string path, IStreamTextCodec codec)
	{
		return CreateWriter(element, path, element.bqdj(), codec);
	}

	internal static GraphicsRecorder CreateWriter(BaseElement element, string path, string prefix, IStreamTextCodec codec)
	{
		return CreateWriter(element, path, prefix, codec, (IRecursiveVisitor)null, false);
	}

	internal static GraphicsRecorder CreateWriter(BaseElement element, string path, string prefix, IStreamTextCodec codec, IRecursiveVisitor visitor, bool flag)
	{
		// The element is adjusted before the version switch, so either writer receives it already
		// prepared.
		PrepareElement(element);
		switch (element.bqdt())
		{
			case MarkupVersion.Html5:
				return new Html5Writer(element, path, prefix, codec, visitor, flag);
			case MarkupVersion.Xhtml:
				return new PageSectionBuilder(element, path, prefix, codec, visitor, flag);
		}
		// Any version other than Html5 or Xhtml ends here, with the unsupported value formatted
		// into the message.
		throw new NotSupportedException(string.Format(StringTable5.Lookup(-844740255), element.bqdt()));
	}

	private static void PrepareElement(BaseElement element)
	{
		// cnhl(false) is called only when bqec() is false and bqem() is non-null; otherwise the
		// element is left as it is.
		if (!element.bqec() && element.bqem() != null)
		{
			element.bqem().cnhl(false);
		}
	}

	public static void WriteDocument(string path, BaseElement element, IList<ResizableBox> boxes, IStreamTextCodec codec)
	{
		WriteDocument(path, element, boxes, codec, (IRecursiveVisitor)null);
	}

	public static void WriteDocument(string path, BaseElement element, IList<ResizableBox> boxes, IStreamTextCodec codec, IRecursiveVisitor visitor)
	{
		using (GraphicsRecorder recorder = CreateWriter(element, path, element.bqdj(), codec, visitor, false))
		{
			BatchDispatcher dispatcher = new BatchDispatcher();
			ExportOptions2 options = new ExportOptions2();
			// The flag is the inverse of bqdy(): true gives BooleanFlag.False, false gives
			// BooleanFlag.True.
			options.dkmw(element.bqdy() ? BooleanFlag.False : BooleanFlag.True);
			options.dknl(true);
			options.dkoj(element.bqfb());
			options.dknv(OutputMode.Html);
			options.dknz(element.bqdl());
			options.dkod(element.bqdn());
			options.dkon(element.bqek());
			options.dkof(element.bqev());
			options.dknp(element.bqei());
			options.dkob(element.bqet());
			options.dkor(element.bqfd());
			// True only when both bqdy() and bqfd() are false, so bqfd() true alone makes it
			// false.
			options.dknn(!element.bqdy() && !element.bqfd());
			options.dkot(element.bqfn());
			options.dkox(element.bqfr());
			options.dkoz(element.bqft());
			// The element's bqfh() list is a fallback, used only when the options hold no list or
			// an empty one and bqfh() has at least one entry.
			if (options.dkou() == null || options.dkou().Count == 0)
			{
				if (element.bqfh() != null && element.bqfh().Count > 0)
				{
					options.dkov(element.bqfh());
				}
			}
			dispatcher.ProcessBatch(boxes, recorder, options);
		}
	}

	public static void WriteNodes(string path, IList<ResizableBox> boxes, IStreamTextCodec codec)
	{
		WriteNodes(path, boxes, codec, (IRecursiveVisitor)null);
	}

	internal static void WriteNodes(string path, IList<ResizableBox> boxes, IStreamTextCodec codec, IRecursiveVisitor visitor)
	{
		using (DocumentReader reader = new DocumentReader(path, string.Empty, codec, visitor))
		{
			// SubmitRequests receives a new list holding the same boxes, so it cannot change the
			// caller's list.
			new BatchDispatcher().SubmitRequests(new List<ResizableBox>(boxes), reader);
		}
	}
}
