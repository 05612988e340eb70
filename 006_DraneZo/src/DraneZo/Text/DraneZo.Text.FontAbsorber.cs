/*
 * Renders the requested pages in collect mode so that the fonts they use land in the page caches.
 * It then builds a new FontCollection from page 1's font cache, with one Font for each metrics and
 * source pair. The document lock is held for the whole pass, and each call replaces the previous
 * result.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.Text
{
	/// <summary>
	/// The class extracts all fonts used in the PDF file.
	/// </summary>
	public class FontAbsorber
	{
		private FontCollection _fonts;

		/// <summary>
		/// Gets fonts for the given pdf document or for pdf document pages.
		/// </summary>
		public FontCollection Fonts => _fonts;

		/// <summary>
		/// Visits the specified Document.
		/// </summary>
		/// <param name="pdf">The pdf document.</param>
		/// <param name="startPage">The start page.</param>
		/// <param name="pageCount">The page count..</param>
		public virtual void Visit(Document pdf, int startPage, int pageCount)
		{
			// Pages are numbered from 1, and a count of zero is allowed. For example, startPage 3
			// with pageCount 2 needs at least 4 pages.
			if (startPage < 1)
			{
				throw new ArgumentOutOfRangeException(ResourceStrings.GetString(936941491), string.Format(ResourceStrings.GetString(936941384), startPage));
			}
			if (pageCount < 0)
			{
				throw new ArgumentOutOfRangeException(ResourceStrings.GetString(936941333), string.Format(ResourceStrings.GetString(936941346), pageCount));
			}
			if (startPage + pageCount - 1 > pdf.Pages.Count)
			{
				throw new ArgumentOutOfRangeException(ResourceStrings.GetString(936941808), string.Format(ResourceStrings.GetString(936941709), startPage + pageCount - 1, pdf.Pages.Count));
			}
			ContentParser parser = new ContentParser();
			DocumentLock documentLock = pdf.EngineDocument.GetRoot().GetReference().GetLock();
			documentLock.Enter();
			try
			{
				for (int i = startPage; i < startPage + pageCount; i++)
				{
					Page page = pdf.Pages[i];
					PageRenderInfo renderInfo = new PageRenderInfo(pdf.EngineDocument, page.EnginePage, new ValueStore());
					renderInfo.SetCollect(true);
					renderInfo.GetOptions().GetReference().GetCaches().GetFontCache().SetCapacity(10000);
					renderInfo.GetOptions().GetReference().GetCaches().GetGlyphCache().SetCapacity(10000);
					renderInfo.GetOptions().GetReference().GetCaches().GetImageCache().SetCapacity(10000);
					try
					{
						List<IContentStream> streams = parser.Parse(page.EnginePage.GetContents().GetStreams(), page.EnginePage, true, false);
						RenderHelper.Prepare(renderInfo, streams);
						parser.Render(page.EnginePage, renderInfo);
					}
					finally
					{
						// The render info is closed even when parsing or rendering throws.
						renderInfo.Close();
					}
				}
				// With no pages, page 1 cannot be read, so an empty collection is returned.
				if (pdf.Pages.Count == 0)
				{
					_fonts = new FontCollection(pdf);
					return;
				}
				// The cache reference is taken before ReleaseResources runs on page 1.
				FontCache fonts = pdf.Pages[1].EnginePage.GetReference().GetCaches().GetFontCache();
				PdfObjectFactory.ReleaseResources(pdf.Pages[1].EnginePage, null);
				_fonts = new FontCollection(pdf);
				foreach (FontMetrics2 item in fonts.GetEntries().GetKeys())
				{
					foreach (DeflateSource source in fonts.GetEntries()[item].GetSources())
					{
						// Each source becomes a Font built from that program and then
						// re-initialized with the metrics as both node and model. This resets the
						// constructor's flags and switches the Font to the model-driven state.
						Font o = new Font(source, settingIsEmbedded: true);
						o.Initialize(item, item);
						_fonts.AddFont(o);
					}
				}
			}
			finally
			{
				documentLock.Exit();
			}
		}

		/// <summary>
		/// Visits the specified Document.
		/// </summary>
		/// <param name="pdf">The pdf document.</param>
		public virtual void Visit(Document pdf)
		{
			int count = pdf.Pages.Count;
			Visit(pdf, 1, count);
		}
	}
}
