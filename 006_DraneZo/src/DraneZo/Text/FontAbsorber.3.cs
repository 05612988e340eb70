/*
 * Collects a document's fonts into the collection that Fonts returns, which is null until Visit
 * runs. Visit checks the page range, then runs a PageProcessor over each page to gather font
 * references and record their use. All of this happens inside a resource scope opened with arkm
 * and closed with arko. The collection is then built from the font table of page 1, with one Font
 * for each TrueTypeFont under each descriptor.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.Text
{
	/// <summary>
	/// Class for collecting all fonts, used in document.
	/// </summary>
	public class FontAbsorber
	{
		/// <summary>
		/// Gets an instance of FontCollection.
		/// </summary>
		public FontCollection Fonts
		{
			get { return this.fonts;	}
		}

		/// <summary>
		/// Scans provided <see cref="Document">PDF document</see>.
		/// </summary>
		public virtual void Visit(Document pdf, int startPage, int pageCount)
		{
			if (startPage < 1)
				throw new ArgumentOutOfRangeException("startPage", String.Format("{0} value must be positive.", startPage));

			if (pageCount < 0)
				throw new ArgumentOutOfRangeException("pageCount", String.Format("{0} value must be greater or equal to 0.", pageCount));

			// Pages are indexed from 1, so the last page visited is startPage + pageCount - 1;
			// e.g. startPage 2 and pageCount 3 visit pages 2 to 4 and need at least 4 pages, while
			// pageCount 0 skips the loop.
			if (startPage + pageCount - 1 > pdf.Pages.Count)
				throw new ArgumentOutOfRangeException("startPage, pageCount", String.Format("{0} value must be less then or equal to {1} hand an appropriate value for pageCount must be setted.", startPage + pageCount - 1, pdf.Pages.Count));

			FontCollector changeCollection = new FontCollector();

			ResourceScope tf = pdf.hdhp.__nbe019491bfbedcc007f28a97().__n307fa86bdb8bab7555e7a7f9().__n9c5e8862d26d08fe54161ccd();
			tf.arkm();

			try
			{
				for (int i = startPage; i < startPage + pageCount; i++)
				{
					Page page = pdf.Pages[i];
					PageProcessor op = new PageProcessor(pdf.hdhp, page.hhuq, new DefaultResourceProvider());
					op.aqva(true);
					op.aquh().__n307fa86bdb8bab7555e7a7f9().__n61bf4131ba3dcfd3dfd2ff61().chpt().gmdw(10000);
					op.aquh().__n307fa86bdb8bab7555e7a7f9().__n61bf4131ba3dcfd3dfd2ff61().chpu().cthx(10000);
					op.aquh().__n307fa86bdb8bab7555e7a7f9().__n61bf4131ba3dcfd3dfd2ff61().chps().fpxz(10000);
					try
					{
						List<FontReference> pos = changeCollection.__nffc1bfbc8c2a599fe8e13a04(page.hhuq.__ne028874690910539c0cce68c().__nea7eea926d0747cc542ce915(), page.hhuq, true, false);
						FontUsageStore.cupn(op, pos);
						changeCollection.cuoj(page.hhuq, op);
					}
					finally
					{
						// Done in finally so that a failure while collecting one page still frees
						// its processor.
						op.aqvd();
					}
				}
				// An empty document yields an empty collection here, before page 1 is read.
				if (pdf.Pages.Count == 0)
				{
					fonts = new FontCollection(pdf);
					return;
				}
				FontResourceTable td = pdf.Pages[1].hhuq.__n307fa86bdb8bab7555e7a7f9().__n61bf4131ba3dcfd3dfd2ff61().chpt();
				FontNameCodec.akwv(pdf.Pages[1].hhuq, null);

				fonts = new FontCollection(pdf);
				foreach (FontDescriptor entry in td.chqi().ghcx())
				{
					Font font;
					foreach (TrueTypeFont refFont in td.chqi()[entry].bjbn())
					{							
						font = new Font(refFont);							
						font.Initialize(entry, entry);
						fonts.AddToList(font);
					}
				}
			}
			finally
			{
				// Closes the scope on every path, including the early return.
				tf.arko();
			}
		}

		/// <summary>
		/// Scans provided <see cref="Document">PDF document</see>.
		/// </summary>
		public virtual void Visit(Document pdf)
		{
			int pageCount = pdf.Pages.Count;
			Visit(pdf, 1, pageCount);
		}

		private FontCollection fonts;
	}
}
