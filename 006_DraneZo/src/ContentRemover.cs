/*
 * Takes a map from font id to a provider of page numbers and a replacement font host. It visits
 * each listed page once, in ascending order. On each page, text segments set in a mapped font are
 * re-encoded with the replacement. The page is then rendered and its memory freed. Register is the
 * entry point; it creates a PageOperatorRemover and runs Process.
 */
using System.Collections.Generic;
using DraneZo;

internal sealed class ContentRemover : IDictionaryRegistrar
{
	private sealed class PageOperatorRemover : IPageProcessor
	{
		private Document document;

		private Dictionary<int, IIntArrayProvider> fontMap;

		public PageOperatorRemover(Document a, Dictionary<int, IIntArrayProvider> b)
		{
			document = a;
			fontMap = b;
		}

		public void Process()
		{
			// Page numbers are merged across all fonts with duplicates dropped, so a page shared
			// by several fonts is handled once.
			List<int> list = new List<int>();
			foreach (int key in fontMap.Keys)
			{
				int[] pageNumbers = fontMap[key].GetPageNumbers();
				int i = 0;
				for (int num = pageNumbers.Length; i < num; i++)
				{
					int item = pageNumbers[i];
					if (!list.Contains(item))
					{
						list.Add(item);
					}
				}
			}
			list.Sort();
			IPageRenderer renderer = DocumentAccess.CreateDefaultProvider();
			foreach (int item2 in list)
			{
				Page page = document.Pages.GetPageUnchecked(item2);
				ProcessPage(page, renderer);
				// Each page's memory, and its content cache when present, is released as soon as
				// the page is done.
				page.FreeMemory();
				if (page.ContentCache != null)
				{
					page.ContentCache.FreeMemory();
				}
			}
		}

		private void ProcessPage(Page a, IPageRenderer b)
		{
			ProcessContents(a, a.Contents, a.Resources);
			// The contents are rewritten before rendering, and this processor is handed to the
			// renderer.
			b.RenderPage(a, this);
		}

		public void ProcessContents(Page a, OperatorCollection b, Resources c)
		{
			if (b == null || b.IsEmpty())
			{
				return;
			}
			TextExtractor textExtractor = new TextExtractor(a, c, b);
			QueryState[] array = textExtractor.SearchText(string.Empty, false);
			ColorTypes engine = textExtractor.GetEngine();
			// Updates are suppressed while segments change. When a segment belongs to another
			// engine, the current engine is resumed before switching. The finally block resumes
			// whichever engine is current, even on an exception.
			engine.SuppressUpdates();
			try
			{
				QueryState[] array2 = array;
				for (int num2 = 0; num2 < array2.Length; num2++)
				{
					QueryState queryState = array2[num2];
					for (int i = 0; i < queryState.Items.Length; i++)
					{
						TextSegment3 segment = queryState.Items[i];
						int num3 = segment.GetGraphicsState().GetFont().GetId();
						// Segments whose font id is not in the map are left as they are.
						if (!fontMap.ContainsKey(num3))
						{
							continue;
						}
						IFontHost replacement = fontMap[num3].GetSecond();
						// The text is decoded through the replacement font before the style change
						// applies it.
						string text = segment.Source.Decode(replacement).GetText();
						if (segment.Engine != engine)
						{
							engine.ResumeUpdates();
							engine = segment.Engine;
							engine.SuppressUpdates();
						}
						segment.ApplyStyleChange(replacement, text, true);
						// Only PdfFontWrapper replacements get the extra OnBeforeLayout call.
						if (replacement is PdfFontWrapper)
						{
							segment.OnBeforeLayout();
						}
					}
				}
			}
			finally
			{
				engine.ResumeUpdates();
			}
		}
	}

	private readonly Document document;

	public ContentRemover(Document a)
	{
		document = a;
	}

	public void Register(Dictionary<int, IIntArrayProvider> a)
	{
		new PageOperatorRemover(document, a).Process();
	}
}
